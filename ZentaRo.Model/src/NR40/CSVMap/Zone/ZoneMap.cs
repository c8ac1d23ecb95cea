/*
 * Builds a CsvHelper class map for NR40_Zone that names the CSV columns for zone index, alias,
 * band A channel and channel members from ZoneModel entries. A missing entry or null ExportName
 * falls back to the literal Name. The Error column is included only when its entry has IsExport
 * set.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.CSVMap.Zone
{
    public class ZoneMap : ClassMap<NR40_Zone>
    {
        /// <summary>
        /// IsMust, IsNum, FieldMaxLen and IsEnum are set here but never read by this constructor,
        /// which uses only Name, ExportName and IsExport.
        /// </summary>
        public static List<CSVModel> ZoneModel = new List<CSVModel>()
        {
            new CSVModel(){Name="Index",IsMust=true,IsNum=true},
            new CSVModel(){Name="AreaSheetName",IsMust=true,FieldMaxLen=16},
            new CSVModel(){Name="Area_BandAChannel",IsMust=true,IsEnum=true},
            new CSVModel(){Name="Area_ChannelList",IsMust=true,IsEnum=true},

            new CSVModel(){Name="Error",IsExport=false}

        };

        public ZoneMap()
        {
            if (ZoneModel?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage, true).Name(new string[] { ZoneModel?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error" });
            }

            // Each property is keyed by the entry's Name, for example ZoneAlias by
            // "AreaSheetName".
            Map(m => m.ZoneIndex, true).Name(new string[] { ZoneModel?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index" });
            Map(m => m.ZoneAlias, true).Name(new string[] { ZoneModel?.Find(l => l.Name.Equals("AreaSheetName"))?.ExportName ?? "AreaSheetName" });
            Map(m => m.ZoneBandAChannelName, true).Name(new string[] { ZoneModel?.Find(l => l.Name.Equals("Area_BandAChannel"))?.ExportName ?? "Area_BandAChannel" });
            Map(m => m.ZoneChannelMember, true).Name(new string[] { ZoneModel?.Find(l => l.Name.Equals("Area_ChannelList"))?.ExportName ?? "Area_ChannelList" });
        }
    }
}
