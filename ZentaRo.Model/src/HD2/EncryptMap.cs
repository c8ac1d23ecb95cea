/*
 * Maps encryption key records to CSV for CsvHelper. The EncryptPassword column is named after the
 * KeyValue entry of EncryptList, and an error column is added only when the Error entry is marked
 * for export.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class EncryptMap : ClassMap<HD2_Encrypt>
    {
        public static List<CSVModel> EncryptList = new List<CSVModel>
        {
            new CSVModel(){FieldName="EncryptPassword",Name="KeyValue" }
            ,new CSVModel{ Name ="Error",IsExport =false},
        };
        public EncryptMap()
        {
            if (EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName??"Error");
            Map(m => m.EncryptPassword).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("KeyValue"))?.ExportName ?? "KeyValue");
        }
    }
}
