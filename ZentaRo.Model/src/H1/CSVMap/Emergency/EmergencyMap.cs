/*
 * Maps H1_DigitalSystem records to CSV columns through CsvHelper, with header names drawn from a
 * static CSVModel list keyed by Name. The constructor checks each key against the list and uses
 * the matching entry's ExportName, or the key itself when no entry matches. Only the Error column
 * also falls back to its key when ExportName is null. Several columns, such as EmergencyType, are
 * bound to a property ending in Name (AlarmTypeName) rather than to the property named in
 * FieldName.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.Emergency
{
    public class EmergencyMap : ClassMap<H1_DigitalSystem>
    {
        /// <summary>
        /// Static and read only inside the constructor, so changing an entry later affects only
        /// maps constructed after the change.
        /// </summary>
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel() { FieldName = "Index", Name = "Index" },
            new CSVModel() { FieldName = "AlarmSystemAlias", Name = "EmergencySystemAlias" },
            new CSVModel() { FieldName = "AlarmType", Name = "EmergencyType",IsEnum=true },
            new CSVModel(){ FieldName = "AlarmMode", Name = "EmergencyMode",IsEnum=true },
            new CSVModel(){ FieldName = "AlarmChannel", Name = "报警跳转信道" },
            new CSVModel(){ FieldName = "EmergCycles", Name = "EmerCycle",IsEnum=true },
            new CSVModel(){ FieldName = "AlarmDuration", Name = "AlarmDuration",IsEnum=true },
            new CSVModel(){ FieldName = "HotMicroSecond", Name = "HotMicDuration",IsEnum=true },
            new CSVModel(){ FieldName = "RecSecond", Name = "TXIntervalDuration",IsEnum=true },
            new CSVModel(){ Name = "Error", IsExport = false }
        };

        public EmergencyMap()
        {
            // ErrorMsg gets a column only if the "Error" entry's IsExport is true, which the list
            // above leaves false.
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            // Any decides between the entry's ExportName and the literal key; for example, with no
            // "Index" entry in the list, the header stays "Index".
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.AlarmSystemAlias).Name(cSVModels.Any(l => l.Name.Equals("EmergencySystemAlias")) ? cSVModels.Find(l => l.Name.Equals("EmergencySystemAlias")).ExportName : "EmergencySystemAlias");
            Map(m => m.AlarmTypeName).Name(cSVModels.Any(l => l.Name.Equals("EmergencyType")) ? cSVModels.Find(l => l.Name.Equals("EmergencyType")).ExportName : "EmergencyType");
            Map(m => m.AlarmModeName).Name(cSVModels.Any(l => l.Name.Equals("EmergencyMode")) ? cSVModels.Find(l => l.Name.Equals("EmergencyMode")).ExportName : "EmergencyMode");
            Map(m => m.AlarmChannelName).Name(cSVModels.Any(l => l.Name.Equals("报警跳转信道")) ? cSVModels.Find(l => l.Name.Equals("报警跳转信道")).ExportName : "报警跳转信道");
            Map(m => m.EmergCyclesName).Name(cSVModels.Any(l => l.Name.Equals("EmerCycle")) ? cSVModels.Find(l => l.Name.Equals("EmerCycle")).ExportName : "EmerCycle");
            Map(m => m.AlarmDurationName).Name(cSVModels.Any(l => l.Name.Equals("AlarmDuration")) ? cSVModels.Find(l => l.Name.Equals("AlarmDuration")).ExportName : "AlarmDuration");
            Map(m => m.HotMicroSecondName).Name(cSVModels.Any(l => l.Name.Equals("HotMicDuration")) ? cSVModels.Find(l => l.Name.Equals("HotMicDuration")).ExportName : "HotMicDuration");
            Map(m => m.RecSecondName).Name(cSVModels.Any(l => l.Name.Equals("TXIntervalDuration")) ? cSVModels.Find(l => l.Name.Equals("TXIntervalDuration")).ExportName : "TXIntervalDuration");
        }
    }
}
