/*
 * Maps FM frequency records to CSV columns, taking each header from the ExportName of the
 * descriptor whose Name matches. The Error column is mapped only when its descriptor is marked for
 * export.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.NR40.CSVMap.FM;

public class FMMap : ClassMap<NR40_FMFreq>
{
    public static List<CSVModel> cSVModels = new List<CSVModel>()
    {
        new CSVModel
        {
            FieldName = "Index",
            Name = "Index"
        },
        new CSVModel
        {
            FieldName = "FrequencyStr",
            Name = "Fre",
            IsNum = true,
        },
        new CSVModel
        {
            FieldName = "ScanAddName",
            Name = "IsAddScan",
            IsEnum = true,
        },
       new CSVModel
        {
            Name = "Error",
            IsExport = false
        },
    };
    public FMMap()
    {
        if(cSVModels?.Find(l=>l.Name.Equals("Error"))?.IsExport==true)
        {
            Map(m => m.ErrorMsg).Name(cSVModels?.Find(l=>l.Name.Equals("Error"))?.ExportName ?? "Error");
        }
        // The literal default applies only when no descriptor has this Name. Any and Find both
        // match case-sensitively and ordinally, so renaming a Name in the list means changing
        // these strings too.
        Map(m => m.Index).Name(cSVModels.Any(l=>l.Name.Equals("Index")) ? cSVModels.Find(l=>l.Name.Equals("Index")).ExportName : "Index");
        Map(m => m.FrequencyStr).Name(cSVModels.Any(l=>l.Name.Equals("Fre")) ? cSVModels.Find(l=>l.Name.Equals("Fre")).ExportName : "Fre");
        Map(m => m.ScanAddName).Name(cSVModels.Any(l=>l.Name.Equals("IsAddScan")) ? cSVModels.Find(l=>l.Name.Equals("IsAddScan")).ExportName : "IsAddScan");
    }
}
