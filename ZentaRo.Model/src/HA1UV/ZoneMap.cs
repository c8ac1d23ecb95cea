/*
 * Maps HA1UV zone records to CSV columns. Each header is resolved from a static descriptor list by
 * Name, with the literal Name as fallback. An error column is added only when its descriptor is
 * marked for export.
 */
using ZentaRo.Model.Common;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1UV
{
	public class ZoneMap : ClassMap<HA1UV_Zone>
    {
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel{Name="Index",IsMust=true,IsNum=true},
            new CSVModel{Name="AreaSheetName",IsMust=true,FieldMaxLen=16},
            new CSVModel{Name="AreaChannelList",IsMust=true,IsEnum=true},
            new CSVModel{Name="Error",IsExport=false}
        };
        public ZoneMap()
        {
            //错误
            if (ItemsList?.Find(l => (l.Name != null && l.Name.Equals("Error")))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => (l.Name != null && l.Name.Equals("Error")))?.ExportName ?? "Error");
            }
            Map(m => m.ZoneIndex).Name(ItemsList?.Find(l => (l.Name != null && l.Name.Equals("Index")))?.ExportName ?? "Index");
            Map(m => m.ZoneSheetName).Name(ItemsList?.Find(l => (l.Name != null && l.Name.Equals("AreaSheetName")))?.ExportName ?? "AreaSheetName");
            Map(m => m.ZoneChannels).Name(ItemsList?.Find(l => (l.Name != null && l.Name.Equals("AreaChannelList")))?.ExportName ?? "AreaChannelList");
        }
    }
}
