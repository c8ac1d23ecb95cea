/*
 * Builds the CsvHelper column map for DMR contact records, with each header taken from the shared
 * static ContactList. For each member, the constructor finds the list entry whose Name equals a
 * fixed key and uses that entry's ExportName as the header. If no entry has that key, it uses the
 * key itself. Changes made to the list before a map is constructed therefore change the headers of
 * that map.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;

namespace ZentaRo.Model.Spec.H1.CSVMap.Contact;
public class ContactMap : ClassMap<H1_DMRContact>
{
    /// <summary>
    /// Every instance shares this list. The constructor matches entries on Name only and ignores
    /// FieldName, and Find takes the first entry when two share a Name.
    /// </summary>
    public static List<CSVModel> ContactList = new List<CSVModel>()
    {
         new CSVModel{ FieldName = "Index",Name = "Index" } ,
        new CSVModel{ FieldName = "CallAlias",Name = "CallPeopleAlias" } ,
        new CSVModel{ FieldName = "CallType",Name = "CallType" } ,
        new CSVModel{ FieldName = "ContactID",Name = "CallID" } ,
        new CSVModel{ FieldName = "CityAlias",Name = "City" } ,
        new CSVModel{ FieldName = "CallSign",Name = "FavoriteContactList" } ,
        new CSVModel{ FieldName = "ProvStateAlias",Name = "State/Prov" } ,
        new CSVModel{ FieldName = "CountryAlias",Name = "Country" } ,
        new CSVModel{ FieldName = "Remarks",Name = "Remarks" } ,
        new CSVModel { Name = "Error", IsExport = false },
    };
    public ContactMap()
    {
        // The Error entry starts with IsExport set to false, so ErrorMsg stays out of the map
        // unless the list is changed before construction.
        if (ContactList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
        {
            Map(m => m.ErrorMsg).Name(ContactList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
        }
      // Every following line uses the same rule. For example, an entry named Index exists, so its
      // ExportName becomes the header; the literal Index is used only once that entry is removed.
      Map(m => m.Index).Name((ContactList.Any(l=>l.Name.Equals("Index")))?ContactList.Find(l=>l.Name.Equals("Index")).ExportName:"Index");
       Map(m => m.CallAlias).Name((ContactList.Any(l=>l.Name.Equals("CallPeopleAlias")))?ContactList.Find(l=>l.Name.Equals("CallPeopleAlias")).ExportName:"CallPeopleAlias");
       Map(m => m.CallTypeName).Name((ContactList.Any(l=>l.Name.Equals("CallType")))?ContactList.Find(l=>l.Name.Equals("CallType")).ExportName:"CallType");
       Map(m => m.ContactIDStr).Name((ContactList.Any(l=>l.Name.Equals("CallID")))?ContactList.Find(l=>l.Name.Equals("CallID")).ExportName:"CallID");
       Map(m => m.CityAlias).Name((ContactList.Any(l=>l.Name.Equals("City")))?ContactList.Find(l=>l.Name.Equals("City")).ExportName:"City");
       Map(m => m.CallSign).Name((ContactList.Any(l=>l.Name.Equals("FavoriteContactList")))?ContactList.Find(l=>l.Name.Equals("FavoriteContactList")).ExportName:"FavoriteContactList");
       Map(m => m.ProvStateAlias).Name((ContactList.Any(l=>l.Name.Equals("State/Prov")))?ContactList.Find(l=>l.Name.Equals("State/Prov")).ExportName:"State/Prov");
       Map(m => m.CountryAlias).Name((ContactList.Any(l=>l.Name.Equals("Country")))?ContactList.Find(l=>l.Name.Equals("Country")).ExportName:"Country");
       Map(m => m.Remarks).Name((ContactList.Any(l=>l.Name.Equals("Remarks")))?ContactList.Find(l=>l.Name.Equals("Remarks")).ExportName:"Remarks");
    }
}
