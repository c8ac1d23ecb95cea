/*
 * Maps HA1UV_Emer records to CSV columns for CsvHelper. Each header is looked up by key in the
 * static ItemsList and taken from the matching entry's ExportName. When no entry matches, or
 * ExportName is null, the key itself becomes the header. The constructor reads the list only while
 * it runs, so changes to the public list affect only maps built after them.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1UV
{
    public class AlarmMap : ClassMap<HA1UV_Emer>
    {
        public AlarmMap()
        {
            // ItemsList has no entry named "Error", so this block is skipped and ErrorMessage gets
            // no column unless such an entry with IsExport true is added to the list before the
            // map is built.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l =>l.Name.Equals("Error"))?.ExportName??"Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.EmerSheetName).Name(ItemsList?.Find(l => l.Name.Equals("EmerSheetName"))?.ExportName ?? "EmerSheetName");
            // Lookups key on the entry's Name, not on the property, so AlarmTypeName is written
            // under the header found for "AlarmType". Find is case-sensitive and returns the first
            // match, so any later entry with the same Name is ignored.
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
        /// <summary>
        /// Static initializers run before any instance constructor, so the list is filled before
        /// the lookups above read it, even though it is declared after them. Every entry needs a
        /// non-null Name, because the lookups call Name.Equals on each entry they pass.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>()
        {
            new(){ FieldName = "Index",Name="Index"},
            new(){ FieldName = "EmerSheetName",Name="EmerSheetName"},
            new(){ FieldName = "AlarmType",Name="AlarmType"},
            new(){ FieldName = "AlarmMode",Name="AlarmMode"},
            new(){ FieldName = "AlarmRevertCh",Name="AlarmRevertCh"},
            new(){ FieldName = "LocalAlarmTone",Name="LocalAlarmTone"},
            new(){ FieldName = "AlarmToneMode",Name="AlarmToneMode"},
            new(){ FieldName = "AlarmCycle",Name="AlarmCycle"},
            new(){ FieldName = "AlarmDuration",Name="AlarmDuration"},
            new(){ FieldName = "AlarmInterval",Name="AlarmInterval"},
            new(){ FieldName = "AlarmMICTime",Name="AlarmMICTime"},
        };
    }
}
