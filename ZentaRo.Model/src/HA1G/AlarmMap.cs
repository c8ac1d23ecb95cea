/*
 * Defines how CsvHelper reads and writes HA1G alarm records. A public static list of column
 * descriptors supplies the header text, and the constructor maps each record property to a header.
 * For each property, the constructor finds the descriptor by Name and uses its ExportName. It
 * falls back to the literal Name when no descriptor matches or ExportName is null. Headers are
 * resolved once per map instance, so changes to ItemsList only affect maps constructed afterwards.
 */
using ZentaRo.Model.Common;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.HA1G
{
    /// <summary>
    /// 报警表 CVS字段映射
    /// </summary>
    public class AlarmMap : ClassMap<HA1G_Emer>
    {
        /// <summary>
        /// Every entry sets only FieldName and Name. The constructor matches on Name, so each Name
        /// must be non-null or Find throws. A Name changed here without the matching string in the
        /// constructor makes the lookup fail, and the column silently keeps the literal header.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel{FieldName="Index",Name= "Index"},
            new CSVModel{FieldName="EmerSheetName",Name= "EmerSheetName"},
            new CSVModel{FieldName="AlarmType",Name= "AlarmType"},
            new CSVModel{FieldName="AlarmMode",Name= "AlarmMode"},
            new CSVModel{FieldName="AlarmRevertCh",Name= "AlarmRevertCh"},
            new CSVModel{FieldName="LocalAlarmTone",Name= "LocalAlarmTone"},
            new CSVModel{FieldName="AlarmToneMode",Name= "AlarmToneMode"},
            new CSVModel{FieldName="AlarmCycle",Name= "AlarmCycle"},
            new CSVModel{FieldName="AlarmDuration",Name= "AlarmDuration"},
            new CSVModel{FieldName="AlarmInterval",Name= "AlarmInterval"},
            new CSVModel{FieldName="AlarmMICTime",Name= "AlarmMICTime"}
          };
        public AlarmMap()
        {
            //错误
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.EmerSheetName).Name(ItemsList?.Find(l => l.Name.Equals("EmerSheetName"))?.ExportName ?? "EmerSheetName");
            Map(m => m.AlarmTypeName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmType"))?.ExportName ?? "AlarmType");
            Map(m => m.AlarmModeName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmMode"))?.ExportName ?? "AlarmMode");
            Map(m => m.AlarmRevertChName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmRevertCh"))?.ExportName ?? "AlarmRevertCh");
            Map(m => m.LocalAlarmToneName).Name(ItemsList?.Find(l => l.Name.Equals("LocalAlarmTone"))?.ExportName ?? "LocalAlarmTone");
            Map(m => m.AlarmToneModeName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmToneMode"))?.ExportName ?? "AlarmToneMode");
            Map(m => m.AlarmCycleName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmCycle"))?.ExportName ?? "AlarmCycle");
            Map(m => m.AlarmDurationName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmDuration"))?.ExportName ?? "AlarmDuration");
            Map(m => m.AlarmIntervalName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmInterval"))?.ExportName ?? "AlarmInterval");
            Map(m => m.AlarmMICTimeName).Name(ItemsList?.Find(l => l.Name.Equals("AlarmMICTime"))?.ExportName ?? "AlarmMICTime");
        }
    }
}
