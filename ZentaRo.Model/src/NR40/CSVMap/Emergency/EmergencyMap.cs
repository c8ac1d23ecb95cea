/*
 * Builds the CsvHelper column mapping for NR40_DigitalSystem emergency rows. Each mapped property
 * takes its header from the ExportName of the cSVModels entry whose Name matches, or from the
 * literal Name if no entry does. The properties mapped are the display variants (AlarmTypeName and
 * so on) rather than the FieldName values stored in the entries.
 */
using System.Collections.Generic;
using System.Linq;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.NR40.CSVMap.Emergency
{
    public class EmergencyMap : ClassMap<NR40_DigitalSystem>
    {
        /// <summary>
        /// Entries are found with Find, which returns the first match, so if two entries shared a
        /// Name the earlier one would set the header.
        /// </summary>
        public static List<CSVModel> cSVModels = new()
        {
            new CSVModel{ FieldName="Index",Name="Index"},
            new CSVModel{ FieldName="AlarmSystemAlias",Name="EmergencySystemAlias"},
            new CSVModel{ FieldName="AlarmType",Name="EmergencyType",IsEnum=true},
            new CSVModel{ FieldName="AlarmMode",Name="EmergencyMode",IsEnum=true},
            new CSVModel{ FieldName="AlarmChannel",Name="报警跳转信道"},
            new CSVModel{ FieldName="EmergCycles",Name="EmerCycle",IsEnum=true},
            new CSVModel{ FieldName="AlarmDuration",Name="AlarmDuration",IsEnum=true},
            new CSVModel{ FieldName="HotMicroSecond",Name="HotMicDuration",IsEnum=true},
            new CSVModel{ FieldName="RecSecond",Name="TXIntervalDuration",IsEnum=true},
            new CSVModel{Name="Error",IsExport=false}
        };
        public EmergencyMap()
        {
            // The Error entry defaults to IsExport=false, so no error column is mapped. If that
            // entry were absent, Find would return null, null == true would be false, and the
            // column would still be skipped.
            if (cSVModels?.Find((l) => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg, true).Name(new string[] { cSVModels?.Find((l) => l.Name.Equals("Error"))?.ExportName ?? "Error" });
            }
            Map(m => m.Index, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find((l) => l.Name.Equals("Index")).ExportName : "Index" });
            Map(m => m.AlarmSystemAlias, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("EmergencySystemAlias")) ? cSVModels.Find((l) => l.Name.Equals("EmergencySystemAlias")).ExportName : "EmergencySystemAlias" });
            // This maps AlarmTypeName, not the AlarmType given in the entry's FieldName. The
            // lookup key is the entry's Name, EmergencyType.
            Map(m => m.AlarmTypeName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("EmergencyType")) ? cSVModels.Find((l) => l.Name.Equals("EmergencyType")).ExportName : "EmergencyType" });
            Map(m => m.AlarmModeName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("EmergencyMode")) ? cSVModels.Find((l) => l.Name.Equals("EmergencyMode")).ExportName : "EmergencyMode" });
            // This Name must match the entry character for character, because string.Equals
            // compares ordinally.
            Map(m => m.AlarmChannelName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("报警跳转信道")) ? cSVModels.Find((l) => l.Name.Equals("报警跳转信道")).ExportName : "报警跳转信道" });
            Map(m => m.EmergCyclesName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("EmerCycle")) ? cSVModels.Find((l) => l.Name.Equals("EmerCycle")).ExportName : "EmerCycle" });
            Map(m => m.AlarmDurationName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("AlarmDuration")) ? cSVModels.Find((l) => l.Name.Equals("AlarmDuration")).ExportName : "AlarmDuration" });
            Map(m => m.HotMicroSecondName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("HotMicDuration")) ? cSVModels.Find((l) => l.Name.Equals("HotMicDuration")).ExportName : "HotMicDuration" });
            Map(m => m.RecSecondName, true).Name(new string[] { cSVModels.Any(l => l.Name.Equals("TXIntervalDuration")) ? cSVModels.Find((l) => l.Name.Equals("TXIntervalDuration")).ExportName : "TXIntervalDuration" });
        }
    }
}
