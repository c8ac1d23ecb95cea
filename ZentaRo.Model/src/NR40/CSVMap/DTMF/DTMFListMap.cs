/*
 * Builds the CsvHelper column mapping for DTMF contact rows. The constructor looks up each column
 * in the shared cSVModels list by its Name and uses that entry's ExportName as the header. When no
 * entry has that Name, the literal Name becomes the header. The error-message column is added only
 * when the list marks it exportable.
 */
using System.Collections.Generic;
using System.Linq;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40.List;

namespace ZentaRo.Model.Spec.NR40.CSVMap.DTMF
{
    public class DTMFListMap : ClassMap<NR40_DTMFContact>
    {
        /// <summary>
        /// This is a shared, mutable column table that each constructor call reads, so changes to
        /// ExportName or IsExport only affect maps built afterwards. Lookups match on Name, never
        /// on FieldName.
        /// </summary>
        public static List<CSVModel> cSVModels = new()
        {
            new CSVModel{ FieldName="Index",Name="Index"},
            new CSVModel{ FieldName="DTMFContactAlias",Name="CallAlias"},
            new CSVModel{ FieldName="DtmfSystem",Name="DTMFSystem"},
            new CSVModel{ FieldName="DTMFContactCode",Name="AutodialMemory"},
            new CSVModel{Name="Error",IsExport=false}
        };
        public DTMFListMap()
        {
            if(cSVModels?.Find((l) => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m=>m.ErrorMsg,true).Name(new string[] { cSVModels?.Find((l) => l.Name.Equals("Error"))?.ExportName ?? "Error" });
            }
            Map(m => m.Index, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find((l) => l.Name.Equals("Index")).ExportName : "Index"});
            Map(m => m.DTMFContactAlias, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("CallAlias")) ? cSVModels.Find((l) => l.Name.Equals("CallAlias")).ExportName : "CallAlias"});
            Map(m => m.DtmfSystemName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("DTMFSystem")) ? cSVModels.Find((l) => l.Name.Equals("DTMFSystem")).ExportName : "DTMFSystem"});
            Map(m => m.DTMFContactCode, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("AutodialMemory")) ? cSVModels.Find((l) => l.Name.Equals("AutodialMemory")).ExportName : "AutodialMemory"});
        }
    }
}
