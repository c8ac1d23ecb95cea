/*
 * Maps HD2_AddrBookContact records to CSV columns with CsvHelper, taking each header from the
 * static ContactList. For each column, the constructor finds the entry whose Name equals a fixed
 * key and uses that entry's ExportName, or the key itself when no entry matches. ContactList is
 * public and static, so its contents at construction time decide the headers of each map instance.
 */
namespace ZentaRo.Model.Spec.HD2
{
    public class AddressBookContactsMap : CsvHelper.Configuration.ClassMap<HD2_AddrBookContact>
    {

        public AddressBookContactsMap()
        {
            // The error column is added only when the Error entry's IsExport is true, and it is
            // then the first Map call. The list starts with that flag false, so by default the
            // column is left out.
            if (ContactList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg, true).Name(ContactList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");//错误
            }

            // Each lookup tests with Any and then takes the first match from Find, comparing Name
            // with ordinal case-sensitive Equals. A key with no matching entry becomes the header
            // text as written.
            Map(m => m.CallAlias, true).Name(ContactList.Any(l => l.Name.Equals("ContactsAlias")) ? ContactList.Find(l => l.Name.Equals("ContactsAlias")).ExportName : "ContactsAlias");//联系人名
            Map(m => m.CallTypeName, true).Name(ContactList.Any(l => l.Name.Equals("CallType")) ? ContactList.Find(l => l.Name.Equals("CallType")).ExportName : "CallType");//呼叫类型
            Map(m => m.ContactIDStr, true).Name(ContactList.Any(l => l.Name.Equals("CallID")) ? ContactList.Find(l => l.Name.Equals("CallID")).ExportName : "CallID");//呼叫ID
            Map(m => m.CityAlias, true).Name(ContactList.Any(l => l.Name.Equals("City")) ? ContactList.Find(l => l.Name.Equals("City")).ExportName : "City");//城市
            Map(m => m.ProvStateAlias, true).Name(ContactList.Any(l => l.Name.Equals("Province")) ? ContactList.Find(l => l.Name.Equals("Province")).ExportName : "Province");//省份
            Map(m => m.CountryAlias, true).Name(ContactList.Any(l => l.Name.Equals("Country")) ? ContactList.Find(l => l.Name.Equals("Country")).ExportName : "Country");//国家
        }

        public static List<Model.Common.CSVModel> ContactList = new List<Model.Common.CSVModel>()
        {
            new Model.Common.CSVModel(){ FieldName = "CallAlias", Name = "ContactsAlias"},
            new Model.Common.CSVModel(){ FieldName = "CallType", Name = "CallType"},
            new Model.Common.CSVModel(){ FieldName = "ContactID", Name = "CallID"},
            new Model.Common.CSVModel(){ FieldName = "CityAlias", Name = "City"},
            new Model.Common.CSVModel(){ FieldName = "ProvStateAlias", Name = "Province"},
            new Model.Common.CSVModel(){ FieldName = "CountryAlias", Name = "Country"},
            new Model.Common.CSVModel(){ Name="Error", IsExport=false},
        };
    }
}
