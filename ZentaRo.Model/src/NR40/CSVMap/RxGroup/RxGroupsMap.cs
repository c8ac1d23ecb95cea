/*
 * Builds a CsvHelper class map that binds NR40_RxGroups properties to CSV header names taken from
 * the static csvModel list. Each header is looked up by the entry's Name, and its ExportName is
 * used, with a literal fallback when no entry matches or ExportName is null.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.NR40.CSVMap.RxGroup
{
    public class RxGroupsMap : ClassMap<List.NR40_RxGroups>
    {
        /// <summary>
        /// The list is static and read when each map is built, so changes to it only affect maps
        /// constructed afterwards.
        /// </summary>
        public static List<CSVModel> csvModel = new List<CSVModel>()
        {
            new CSVModel(){FieldName="Index",Name="Index"},
            new CSVModel(){FieldName="Alias",Name="RXGroupListAlias"},
            new CSVModel(){FieldName="RXPeopleListMember",Name="RXGroupMembers"},

            new CSVModel(){Name="Error",IsExport=false}
        };

        public RxGroupsMap()
        {
            // As listed, the Error entry has IsExport false, so ErrorMsg gets no column unless the
            // list is changed first.
            if (csvModel?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg, true).Name(new string[] { csvModel?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error" });
            }

            Map(m => m.Index, true).Name(new string[] { csvModel?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index" });
            Map(m => m.Alias, true).Name(new string[] { csvModel?.Find(l => l.Name.Equals("RXGroupListAlias"))?.ExportName ?? "RXGroupListAlias" });
            // The lookup key is "RXGroupMembers" but the fallback header is "RXPeopleListMember",
            // so the two paths give different names.
            Map(m => m.RXPeopleListMember, true).Name(new string[] { csvModel?.Find(l => l.Name.Equals("RXGroupMembers"))?.ExportName ?? "RXPeopleListMember" });
        }
    }
}
