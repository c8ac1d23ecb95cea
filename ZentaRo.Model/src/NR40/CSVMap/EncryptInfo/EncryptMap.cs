/*
 * Builds the CsvHelper mapping between encryption key records and CSV headers by looking up each
 * column by its Name in a shared descriptor list. The header is that entry's ExportName, or the
 * Name text when no entry matches or ExportName is null.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.NR40.CSVMap.EncryptInfo
{
    /// <summary>
    /// Maps encryption key rows: key ID, alias and key value, plus the optional Error column.
    /// </summary>
    public class EncryptMap : ClassMap<NR40_EncryptInfo>
    {
        /// <summary>
        /// This list is public and static, so edits made before an EncryptMap is constructed change
        /// the headers it uses. Lookups key on Name, not FieldName.
        /// </summary>
        public static List<CSVModel> EncryptList = new List<CSVModel>() {
            new CSVModel{
               FieldName="EncryptIDStr",
                Name="KeyID"
            },
            new CSVModel{
               FieldName="EncryptAlias",
                Name="KeyAlias"
            },
            new CSVModel{
               FieldName="EncryptPassword",
                Name="KeyValue"
            },
            new CSVModel
            {
                Name = "Error",
                IsExport = false
            },

        };
        public EncryptMap()
        {
            if(EncryptList?.Find(l=>l.Name.Equals("Error"))?.IsExport==true)
            {
                Map(m => m.ErrorMsg).Name(EncryptList?.Find(l=>l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.EncryptIDStr).Name(EncryptList?.Find(l=>l.Name.Equals("KeyID"))?.ExportName ?? "KeyID");
            Map(m => m.EncryptAlias).Name(EncryptList?.Find(l=>l.Name.Equals("KeyAlias"))?.ExportName ?? "KeyAlias");
            Map(m => m.EncryptPassword).Name(EncryptList?.Find(l=>l.Name.Equals("KeyValue"))?.ExportName ?? "KeyValue");
        }
    }
}
