/*
 * Builds a CsvHelper class map for NR40_Scan that names each CSV column from the static cSVModels
 * list. The constructor looks each entry up by Name and uses its ExportName as the header. Entries
 * flagged IsEnum, and the priority and revert-channel entries, are bound to the "...Name"
 * properties rather than to their FieldName members, so those columns carry names rather than raw
 * values. The Error column is added only when its entry is marked for export.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.NR40.CSVMap.Scan
{
    public class ScanMap : ClassMap<NR40_Scan>
    {
        /// <summary>
        /// Static and shared by every ScanMap; the constructor reads only Name, ExportName and
        /// IsExport from these entries.
        /// </summary>
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel(){FieldName="Index",Name="Index"},
            new CSVModel(){FieldName="ScanListAlias",Name="ScanListAlias"},
            new CSVModel(){FieldName="PriorityCHMode",Name="ScanMode",IsEnum=true},
            new CSVModel(){FieldName="PriorityOne",Name="Priority1"},
            new CSVModel(){FieldName="PriorityTwo",Name="Priority2"},
            new CSVModel(){FieldName="BackPriority",Name="RevertChannel"},

            new CSVModel(){FieldName="LookBackTimeA",Name="LookBackTimeA",IsEnum=true},
            new CSVModel(){FieldName="LookBackTimeB",Name="LookBackTimeB",IsEnum=true},
            new CSVModel(){FieldName="DropoutDelayTime",Name="DropoutDelayTime",IsEnum=true},
            new CSVModel(){FieldName="TXDwellTime",Name="TXDwellTime",IsEnum=true},

            new CSVModel(){FieldName="ScanChannelMembers",Name="Scan_ChannelList"},

            new CSVModel(){Name="Error",IsExport=false}
        };

        public ScanMap()
        {
            // With IsExport false as listed, ErrorMsg is left unmapped and no Error column is
            // produced.
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg, true).Name(new string[] { cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error" });
            }

            // Unlike the RxGroups and Zone maps, the literal fallback here applies only when no
            // entry has this Name; if an entry exists, its ExportName is used even when it is
            // null.
            Map(m => m.Index, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index" });
            Map(m => m.ScanListAlias, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("ScanListAlias")) ? cSVModels.Find(l => l.Name.Equals("ScanListAlias")).ExportName : "ScanListAlias" });
            // For example, the "ScanMode" entry exists, so PriorityCHModeName is read and written
            // under that entry's ExportName; "ScanMode" is used only if the entry is removed.
            Map(m => m.PriorityCHModeName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("ScanMode")) ? cSVModels.Find(l => l.Name.Equals("ScanMode")).ExportName : "ScanMode" });
            Map(m => m.PriorityOneName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Priority1")) ? cSVModels.Find(l => l.Name.Equals("Priority1")).ExportName : "Priority1" });
            Map(m => m.PriorityTwoName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Priority2")) ? cSVModels.Find(l => l.Name.Equals("Priority2")).ExportName : "Priority2" });
            Map(m => m.BackPriorityName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("RevertChannel")) ? cSVModels.Find(l => l.Name.Equals("RevertChannel")).ExportName : "RevertChannel" });

            // These four time settings are flagged IsEnum and, like ScanMode, are bound to their
            // Name-suffixed properties.
            Map(m => m.LookBackTimeAName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("LookBackTimeA")) ? cSVModels.Find(l => l.Name.Equals("LookBackTimeA")).ExportName : "LookBackTimeA" });
            Map(m => m.LookBackTimeBName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("LookBackTimeB")) ? cSVModels.Find(l => l.Name.Equals("LookBackTimeB")).ExportName : "LookBackTimeB" });
            Map(m => m.DropoutDelayTimeName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("DropoutDelayTime")) ? cSVModels.Find(l => l.Name.Equals("DropoutDelayTime")).ExportName : "DropoutDelayTime" });
            Map(m => m.TXDwellTimeName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("TXDwellTime")) ? cSVModels.Find(l => l.Name.Equals("TXDwellTime")).ExportName : "TXDwellTime" });

            // The list entry's FieldName and the mapped property share the name
            // ScanChannelMembers, but the column is looked up under "Scan_ChannelList".
            Map(m => m.ScanChannelMembers, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Scan_ChannelList")) ? cSVModels.Find(l => l.Name.Equals("Scan_ChannelList")).ExportName : "Scan_ChannelList" });
        }
    }
}
