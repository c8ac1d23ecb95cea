/*
 * Builds the CsvHelper column mapping for DMR contact records from a shared, editable list of
 * column entries. Each property is bound to the ExportName of the entry whose Name matches a fixed
 * key, or to the key itself when no entry matches. The error column is mapped only when its entry
 * is marked for export. Because the list is static, changes made to it before a ContactMap is
 * constructed decide the headers that map uses.
 */
using System.Collections.Generic;
using System.Linq;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40.List;

namespace ZentaRo.Model.Spec.NR40.CSVMap.Contact
{
    public class ContactMap : ClassMap<NR40_DMRContact>
    {
        /// <summary>
        /// Entries are matched by Name, not FieldName, with case-sensitive string equality. Only
        /// the first entry with a given Name is used. The Error entry starts with IsExport false,
        /// so by default no error column is written.
        /// </summary>
        public static List<CSVModel> ContactList = new List<CSVModel>
        {
            new CSVModel{ FieldName = "Index",Name="Index",},
            new CSVModel{ FieldName = "CallAlias",Name="CallPeopleAlias",},
            new CSVModel{ FieldName = "CallType",Name="CallType",},
            new CSVModel{ FieldName = "ContactID",Name="CallID",},
            new CSVModel{ FieldName = "CityAlias",Name="City",},
            new CSVModel{ FieldName = "CallSign" ,Name="FavoriteContactList"},
            new CSVModel{ FieldName = "ProvStateAlias",Name="State/Prov"},
            new CSVModel{ FieldName = "CountryAlias" , Name="Country" },
            new CSVModel{ FieldName = "Remarks" , Name="Remarks" },
            new CSVModel{ Name="Error",IsExport=false},
        };
        public ContactMap()
        {
            // The null-conditional chain makes a missing Error entry, or a null list, skip this
            // mapping instead of throwing. When the entry's ExportName is null, the header falls
            // back to "Error".
            if (ContactList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(ContactList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }

            // Any is checked first because Find returns null when nothing matches, and reading
            // ExportName from that null would throw. For example, if the "Index" entry were
            // removed from the list, the column would be named "Index".
            Map(m => m.Index).Name(ContactList.Any(l => l.Name.Equals("Index")) ? ContactList.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.CallAlias).Name(ContactList.Any(l => l.Name.Equals("CallPeopleAlias")) ? ContactList.Find(l => l.Name.Equals("CallPeopleAlias")).ExportName : "CallPeopleAlias");
            Map(m => m.CallTypeName).Name(ContactList.Any(l => l.Name.Equals("CallType")) ? ContactList.Find(l => l.Name.Equals("CallType")).ExportName : "CallType");
            Map(m => m.ContactIDStr).Name(ContactList.Any(l => l.Name.Equals("CallID")) ? ContactList.Find(l => l.Name.Equals("CallID")).ExportName : "CallID");
            Map(m => m.CityAlias).Name(ContactList.Any(l => l.Name.Equals("City")) ? ContactList.Find(l => l.Name.Equals("City")).ExportName : "City");
            Map(m => m.CallSign).Name(ContactList.Any(l => l.Name.Equals("FavoriteContactList")) ? ContactList.Find(l => l.Name.Equals("FavoriteContactList")).ExportName : "FavoriteContactList");
            Map(m => m.ProvStateAlias).Name(ContactList.Any(l => l.Name.Equals("State/Prov")) ? ContactList.Find(l => l.Name.Equals("State/Prov")).ExportName : "State/Prov");
            Map(m => m.CountryAlias).Name(ContactList.Any(l => l.Name.Equals("Country")) ? ContactList.Find(l => l.Name.Equals("Country")).ExportName : "Country");
            Map(m => m.Remarks).Name(ContactList.Any(l => l.Name.Equals("Remarks")) ? ContactList.Find(l => l.Name.Equals("Remarks")).ExportName : "Remarks");
        }
    }
}
