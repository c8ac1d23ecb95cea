/*
 * Maps contact records to CSV columns for CsvHelper, taking each header text from the static
 * ContactList table. The constructor finds each entry by its Name and uses that entry's ExportName
 * as the header. The table is read only when a ContactMap is constructed, so edits to it must be
 * made before the map is built, and later edits do not change a map that already exists.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class ContactMap : ClassMap<HD2_Conact>
    {
        /// <summary>
        /// Every entry needs a non-null Name, because the lookups call Name.Equals directly. The
        /// Error entry starts with IsExport false, so no error column is mapped unless that flag is
        /// changed first.
        /// </summary>
        public static List<CSVModel> ContactList = new List<CSVModel>
        {
            new CSVModel{ FieldName="Index",Name="Index" }
           ,new CSVModel{ FieldName="CallAlias",Name="CallPeopleAlias" }
           ,new CSVModel{ FieldName="CallType",Name="CallType" }
           ,new CSVModel{ FieldName="ContactID",Name="CallID" }
           ,new CSVModel{ FieldName="CityAlias",Name="City" }
           ,new CSVModel{ FieldName="ProvStateAlias",Name="State/Prov" }
           ,new CSVModel{ FieldName="CountryAlias",Name="Country" }
           ,new CSVModel{ Name ="Error",IsExport =false},
        };
        public ContactMap()
        {
            if (ContactList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(ContactList?.Find(l => l.Name.Equals("Error"))?.ExportName??"Error");
            // When an entry with this Name exists, its ExportName is used as it is, even if null
            // or empty; the literal is used only when no entry matches.
            Map(m => m.Index).Name(ContactList.Any(l => l.Name.Equals("Index")) ? ContactList.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.CallAlias).Name(ContactList.Any(l => l.Name.Equals("CallPeopleAlias")) ? ContactList.Find(l => l.Name.Equals("CallPeopleAlias")).ExportName : "CallPeopleAlias");
            Map(m => m.CallTypeName).Name(ContactList.Any(l => l.Name.Equals("CallType")) ? ContactList.Find(l => l.Name.Equals("CallType")).ExportName : "CallType");
            Map(m => m.ContactIDStr).Name(ContactList.Any(l => l.Name.Equals("CallID")) ? ContactList.Find(l => l.Name.Equals("CallID")).ExportName : "CallID");
            Map(m => m.CityAlias).Name(ContactList.Any(l => l.Name.Equals("City")) ? ContactList.Find(l => l.Name.Equals("City")).ExportName : "City");
            Map(m => m.ProvStateAlias).Name(ContactList.Any(l => l.Name.Equals("State/Prov")) ? ContactList.Find(l => l.Name.Equals("State/Prov")).ExportName : "State/Prov");
            Map(m => m.CountryAlias).Name(ContactList.Any(l => l.Name.Equals("Country")) ? ContactList.Find(l => l.Name.Equals("Country")).ExportName : "Country");
        }
    }
}
