/*
 * Builds the CsvHelper map for H1_FMFreq, naming the Index, frequency and scan-add columns from
 * the static cSVModels list and mapping the FrequencyStr and ScanAddName members.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.FM
{
    public class FMMap : ClassMap<H1_FMFreq>
    {
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel{FieldName="Index",Name="Index",},
            new CSVModel{FieldName="FrequencyStr",Name="Fre",IsNum=true},
            new CSVModel{FieldName="ScanAddName",Name="IsAddScan",IsEnum=true},
            new CSVModel{Name="Error",IsExport=false}
        };
        public FMMap() 
        {
            // The Error column is left out unless its entry's IsExport is set true before
            // construction.
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // The Name literal is used only when no entry matches; a matching entry's ExportName
            // is used unchanged.
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.FrequencyStr).Name(cSVModels.Any(l => l.Name.Equals("Fre")) ? cSVModels.Find(l => l.Name.Equals("Fre")).ExportName : "Fre");
            Map(m => m.ScanAddName).Name(cSVModels.Any(l => l.Name.Equals("IsAddScan")) ? cSVModels.Find(l => l.Name.Equals("IsAddScan")).ExportName : "IsAddScan");
        }
    }
}
