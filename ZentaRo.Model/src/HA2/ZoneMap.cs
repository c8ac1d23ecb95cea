/*
 * Maps HA2_Zone records to CSV columns through CsvHelper, taking each header from the matching
 * ItemsList entry's ExportName or else the literal key. Entries here set only Name and flags, and
 * the lookups skip entries with a null Name before comparing; the Error entry's IsExport is false,
 * so ErrorMessage stays unmapped.
 */
using System.Collections.Generic;
using System;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HA2;

public class ZoneMap : ClassMap<HA2_Zone>
{
    public static List<CSVModel> ItemsList = new()
    {
        new CSVModel { Name = "Index", IsMust = true, IsNum = true },
        new CSVModel { Name = "AreaSheetName", IsMust = true, FieldMaxLen = 16 },
        new CSVModel { Name = "AreaChannelList", IsMust = true, IsEnum = true },
        new CSVModel { Name = "Error", IsExport=false }
    };

    public ZoneMap()
    {
        if(ItemsList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport==true)
            Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name != null&&l.Name.Equals("Error"))?.ExportName ?? "Error");
        // AreaIndex and AreaChannels are keyed as Index and AreaChannelList.
        Map(m => m.AreaIndex, true).Name(ItemsList?.Find(l => l.Name != null&& l.Name.Equals("Index"))?.ExportName ?? "Index");
        Map(m => m.AreaSheetName, true).Name(ItemsList?.Find(l => l.Name != null&& l.Name.Equals("AreaSheetName"))?.ExportName ?? "AreaSheetName");
        Map(m => m.AreaChannels, true).Name(ItemsList?.Find(l => l.Name != null&& l.Name.Equals("AreaChannelList"))?.ExportName ?? "AreaChannelList");
    }
}
