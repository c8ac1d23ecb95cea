/*
 * Maps H1_RxGroups to CSV, taking each header from the ExportName of the csvModel entry with the
 * matching Name, or a literal when no entry or no ExportName is found.
 */
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZentaRo.Model.Spec.H1.CSVMap.RxGroup
{
    public class RxGroupsMap : ClassMap<H1_RxGroups>
    {
        public static List<CSVModel> csvModel = new List<CSVModel>()
        {
            new CSVModel{FieldName="Index",Name="Index"},
            new CSVModel{FieldName="Alias",Name="RXGroupListAlias"},
            new CSVModel{FieldName="RXPeopleListMember",Name="RXGroupMembers"},
            new CSVModel{Name="Error",IsExport=false},
        };
        public RxGroupsMap()
        {
            if (csvModel?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(csvModel?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(csvModel?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.Alias).Name(csvModel?.Find(l => l.Name.Equals("RXGroupListAlias"))?.ExportName ?? "RXGroupListAlias");
            // The fallback here is RXPeopleListMember, not the RXGroupMembers key, so without a
            // matching entry the header follows the field name.
            Map(m => m.RXPeopleListMember).Name(csvModel?.Find(l => l.Name.Equals("RXGroupMembers"))?.ExportName ?? "RXPeopleListMember");
        }


    }
}
