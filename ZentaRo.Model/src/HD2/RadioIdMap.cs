/*
 * Maps radio ID records to CSV for CsvHelper, taking header names from the static cSVModels table
 * and mapping an error column only when its Error entry is set to export.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class RadioIdMap : ClassMap<HD2_RadioId>
    {
        public static List<CSVModel> cSVModels = new List<CSVModel>
        {
            new CSVModel{ FieldName="Index",Name="Index" }
            ,new CSVModel{ FieldName="Alias",Name="RadioName" }
            ,new CSVModel{ Name ="Error",IsExport =false},
        };
        public RadioIdMap()
        {
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName??"Error");
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            // No entry is named RadioId, so this column's header is the literal RadioId unless
            // such an entry is added before the map is built.
            Map(m => m.RadioIdStr).Name(cSVModels.Any(l => l.Name.Equals("RadioId")) ? cSVModels.Find(l => l.Name.Equals("RadioId")).ExportName : "RadioId");
            Map(m => m.Alias).Name(cSVModels.Any(l => l.Name.Equals("RadioName")) ? cSVModels.Find(l => l.Name.Equals("RadioName")).ExportName : "RadioName");
        }
    }
}
