/*
 * Maps H1_DTMFContact records to CSV columns through CsvHelper, taking each header from a shared
 * static list of CSVModel entries. The constructor finds each column's entry by Name and uses that
 * entry's ExportName. It falls back to the Name itself when the list is null, no entry matches, or
 * ExportName is null.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.DTMF
{
    public class DTMFListMap : ClassMap<H1_DTMFContact>
    {
        /// <summary>
        /// Shared by every map instance and read only while a map is being constructed, so edits to
        /// an entry's ExportName or IsExport affect only maps built afterwards.
        /// </summary>
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel() { FieldName = "Index", Name = "Index" },
            new CSVModel() { FieldName = "DTMFContactAlias", Name = "CallAlias" },
            new CSVModel() { FieldName = "DtmfSystem", Name = "DTMFSystem" },
            new CSVModel() { FieldName = "DTMFContactCode", Name = "AutodialMemory" },
            new CSVModel() { Name = "Error",IsExport = false }
        };
        public DTMFListMap()
        {
            // The error column is mapped only when the "Error" entry has IsExport set to true; the
            // list above sets it false, so ErrorMsg is left out by default.
            if (cSVModels?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            // Three-way choice: for example, if the list holds no "Index" entry, the header stays
            // "Index"; otherwise the entry's ExportName is used when it is not null.
            Map(m => m.Index).Name(cSVModels == null
                ? "Index" : cSVModels.Any(l => l.Name != null && l.Name.Equals("Index")) == false
                ? "Index" : cSVModels?.Find(l => l.Name != null && l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.DTMFContactAlias).Name(cSVModels == null
                ? "CallAlias" : cSVModels.Any(l => l.Name != null && l.Name.Equals("CallAlias")) == false
                ? "CallAlias" : cSVModels?.Find(l => l.Name != null && l.Name.Equals("CallAlias"))?.ExportName ?? "CallAlias");
            Map(m => m.DtmfSystemName).Name(cSVModels == null
                 ? "DTMFSystem" : cSVModels.Any(l => l.Name != null && l.Name.Equals("DTMFSystem")) == false
                 ? "DTMFSystem" : cSVModels?.Find(l => l.Name != null && l.Name.Equals("DTMFSystem"))?.ExportName ?? "DTMFSystem");
            Map(m => m.DTMFContactCode).Name(cSVModels == null
                 ? "AutodialMemory" : cSVModels.Any(l => l.Name != null && l.Name.Equals("AutodialMemory")) == false
                 ? "AutodialMemory" : cSVModels?.Find(l => l.Name != null && l.Name.Equals("AutodialMemory"))?.ExportName ?? "AutodialMemory");
        }
    }
}
