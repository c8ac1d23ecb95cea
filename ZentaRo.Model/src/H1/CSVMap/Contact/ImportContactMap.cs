/*
 * Configures CsvHelper to bind H1_DMRContact properties to CSV headers taken from the shared
 * ContactList table. The constructor reads the table when the map is built, so changes to
 * ContactList only affect maps created afterwards.
 */
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using CsvHelper.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.Contact
{
    public class ImportContactMap : ClassMap<H1_DMRContact>
    {
        /// <summary>
        /// Entries are matched by Name with a case-sensitive comparison, and the first match wins
        /// if a Name repeats. FieldName is not read by this map.
        /// </summary>
        public static List<CSVModel> ContactList = new List<CSVModel>()
        {
            new CSVModel() { FieldName = "CallAlias", Name = "ContactsAlias"},
            new CSVModel() { FieldName = "CallType", Name = "CallType"},
            new CSVModel() { FieldName = "ContactID", Name = "CallID"},
            new CSVModel() { FieldName = "CityAlias", Name = "City"},
            new CSVModel() { FieldName = "ProvStateAlias", Name = "Province"},
            new CSVModel() { FieldName = "CountryAlias", Name = "Country"},
            new CSVModel() { Name = "Error", IsExport = false },
        };
        public ImportContactMap()
        {
            // ErrorMsg is mapped only when the Error entry has IsExport set to true, which it is
            // not as initialised.
            if (ContactList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(ContactList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            // If an entry with the Name exists, its ExportName becomes the header. Otherwise the
            // Name literal is used, so removing the City entry gives the header City.
            Map(m => m.CallAlias).Name(ContactList.Any(l => l.Name.Equals("ContactsAlias")) ? ContactList.Find(l => l.Name.Equals("ContactsAlias")).ExportName : "ContactsAlias");
            Map(m => m.CallTypeName).Name(ContactList.Any(l => l.Name.Equals("CallType")) ? ContactList.Find(l => l.Name.Equals("CallType")).ExportName : "CallType");
            Map(m => m.ContactIDStr).Name(ContactList.Any(l => l.Name.Equals("CallID")) ? ContactList.Find(l => l.Name.Equals("CallID")).ExportName : "CallID");
            Map(m => m.CityAlias).Name(ContactList.Any(l => l.Name.Equals("City")) ? ContactList.Find(l => l.Name.Equals("City")).ExportName : "City");
            Map(m => m.ProvStateAlias).Name(ContactList.Any(l => l.Name.Equals("Province")) ? ContactList.Find(l => l.Name.Equals("Province")).ExportName : "Province");
            Map(m => m.CountryAlias).Name(ContactList.Any(l => l.Name.Equals("Country")) ? ContactList.Find(l => l.Name.Equals("Country")).ExportName : "Country");
        }
    }
}
