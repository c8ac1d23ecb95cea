/*
 * Maps RX group records to CSV for CsvHelper, naming the index, alias and member columns from the
 * static csvModel table, with an error column first when its entry is set to export.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class RxGroupsMap : ClassMap<HD2_RXGroup>
    {
        public static List<CSVModel> csvModel = new List<CSVModel>
        {
            new CSVModel{FieldName="Index",Name="Index" }
            ,new CSVModel{FieldName="Alias",Name="RXGroupListAlias"}
            ,new CSVModel{FieldName="RXPeopleCallMember",Name="RXGroupMembers"}
            ,new CSVModel{ Name ="Error",IsExport =false},
        };
        public RxGroupsMap()
        {
            if (csvModel?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(csvModel?.Find(l => l.Name.Equals("Error"))?.ExportName??"Error");
            Map(m => m.Index).Name(csvModel?.Find(l=>l.Name.Equals("Index"))?.ExportName??"Index");
            Map(m => m.Alias).Name(csvModel?.Find(l => l.Name.Equals("RXGroupListAlias"))?.ExportName??"RXGroupListAlias");
            // The header comes from the RXGroupMembers entry; only if that entry or its ExportName
            // is missing does it fall back to the different text RXPeopleListMember.
            Map(m => m.RXPeopleCallMember).Name(csvModel?.Find(l => l.Name.Equals("RXGroupMembers"))?.ExportName??"RXPeopleListMember");
       }
    }
}
