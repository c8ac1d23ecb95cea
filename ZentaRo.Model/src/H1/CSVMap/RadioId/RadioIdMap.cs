/*
 * Maps H1_RadioID to CSV: RadioIdStr sits under the Index header and Alias under RadioName, each
 * header taken from the ExportName in cSVModels when an entry with that Name exists.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.RadioId
{
    public class RadioIdMap : ClassMap<H1_RadioID>
    {
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel{FieldName="Id",Name="Index"},
            new CSVModel{FieldName="Alias",Name="RadioName"},
            new CSVModel{Name="Error",IsExport=false}
        };

        public RadioIdMap()
        {
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                // Skipped by default, since the Error entry starts with IsExport false.
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.RadioIdStr).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.Alias).Name(cSVModels.Any(l => l.Name.Equals("RadioName")) ? cSVModels.Find(l => l.Name.Equals("RadioName")).ExportName : "RadioName");
        }
    }
}
