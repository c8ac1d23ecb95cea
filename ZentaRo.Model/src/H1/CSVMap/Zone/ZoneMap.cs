/*
 * Maps H1_Zone fields to CSV columns whose headers come from the static ZoneModel list. Each
 * column finds its entry by Name and uses that entry's ExportName. It falls back to the Name
 * literal when the entry is missing or its ExportName is null. The band channel and member columns
 * bind the string forms instead of the numeric fields.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.CSVMap.Zone
{
    public class ZoneMap : ClassMap<H1_Zone>
    {


        /// <summary>
        /// IsMust, IsNum, IsEnum and FieldMaxLen are not read here; only Name, ExportName and
        /// IsExport shape the mapping.
        /// </summary>
        public static List<CSVModel> ZoneModel = new List<CSVModel>
        {
            new CSVModel(){ Name ="Index",IsMust =true,IsNum =true},
            new CSVModel(){ Name ="AreaSheetName",IsMust =true,FieldMaxLen =16},
            new CSVModel(){ Name ="Area_BandAChannel",IsMust =true,IsEnum =true},
            new CSVModel(){ Name ="Area_BandBChannel",IsMust =true,IsEnum =true},
            new CSVModel(){ Name ="Area_ChannelList",IsMust =true,IsEnum =true},
            new CSVModel(){ Name ="Error",IsExport =false},
        };
        public ZoneMap()
        {
            // The Name null check lets entries without a Name stay in the list without making the
            // search throw.
            if (ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            }

            Map(m => m.ZoneIndex).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ZoneAlias).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("AreaSheetName"))?.ExportName ?? "AreaSheetName");
            Map(m => m.ZoneBandAChannelName).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Area_BandAChannel"))?.ExportName ?? "Area_BandAChannel");
            Map(m => m.ZoneBandBChannelName).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Area_BandBChannel"))?.ExportName ?? "Area_BandBChannel");
            Map(m => m.ZoneChannelMember).Name(ZoneModel?.Find(l => l.Name != null && l.Name.Equals("Area_ChannelList"))?.ExportName ?? "Area_ChannelList");


        }
    }
}
