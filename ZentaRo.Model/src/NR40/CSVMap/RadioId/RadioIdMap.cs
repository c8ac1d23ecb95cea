/*
 * Maps radio ID records to two CSV columns, index and name, plus an optional Error column. Each
 * header comes from the ExportName of the descriptor whose Name matches.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.NR40.CSVMap.RadioId;

public class RadioIdMap : ClassMap<NR40_RadioID>
{
    public static List<CSVModel> cSVModels = new List<CSVModel>()
    {
        new CSVModel
        {
            FieldName = "Id",
            Name = "Index"
        },
        new CSVModel
        {
            FieldName = "Alias",
            Name = "RadioName"
        },
        new CSVModel
        {
            Name = "Error",
            IsExport = false
        },
    };
    public RadioIdMap()
    {
        if(cSVModels?.Find(l=>l.Name.Equals("Error"))?.IsExport==true)
        {
            Map(m => m.ErrorMsg).Name(cSVModels?.Find(l=>l.Name.Equals("Error"))?.ExportName ?? "Error");
        }
        // The Index descriptor feeds RadioIdStr. Only its Name is read here, so its FieldName
        // value has no effect on this mapping.
        Map(m => m.RadioIdStr).Name(cSVModels.Any(l=>l.Name.Equals("Index")) ? cSVModels.Find(l=>l.Name.Equals("Index")).ExportName : "Index");
        Map(m => m.Alias).Name(cSVModels.Any(l=>l.Name.Equals("RadioName")) ? cSVModels.Find(l=>l.Name.Equals("RadioName")).ExportName : "RadioName");
    }
}
