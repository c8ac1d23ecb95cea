/*
 * Tells CsvHelper how HA1G_Zone rows map to CSV columns, reading each header from a static
 * CSVModel list by Name with the Name as fallback; unlike the sibling maps, each lookup first
 * checks that Name is non-null, so an unnamed entry is skipped instead of throwing.
 */
using System;
using System.Collections.Generic;
using CsvHelper;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HA1G
{
    public class ZoneMap : ClassMap<HA1G_Zone>
    {
        /// <summary>
        /// Entries set IsMust, IsNum, IsEnum and a FieldMaxLen of 16, none of which this
        /// constructor reads; it uses only Name, ExportName and IsExport.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel> {
            new CSVModel
            {
                Name = "Index",
                IsMust = true,
                IsNum = true,
            },
            new CSVModel
            {
                Name = "AreaSheetName",
                IsMust = true,
                FieldMaxLen = 16,
            },
            new CSVModel
            {
                Name = "AreaChannelList",
                IsMust = true,
                IsEnum = true,
            },
            new CSVModel
            {
                Name = "Error",
                IsExport = false,
            },
        };
        public ZoneMap()
        {
            if (ItemsList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // The Index key feeds the AreaIndex property, so the header defaults to Index.
            Map(m => m.AreaIndex).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.AreaSheetName).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("AreaSheetName"))?.ExportName ?? "AreaSheetName");
            Map(m => m.AreaChannels).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("AreaChannelList"))?.ExportName ?? "AreaChannelList");
        }
    }
}
