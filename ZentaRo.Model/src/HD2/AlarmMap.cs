/*
 * Maps HD2_Alarm properties to CSV columns through CsvHelper and takes each column's header text
 * from the shared static ItemsList. Each column is looked up by its Name key. The entry's
 * ExportName becomes the header, and the key itself is used when no entry matches or ExportName is
 * null. The headers are read only in the constructor, so changes to ItemsList must be made before
 * an AlarmMap is created to take effect.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class AlarmMap : ClassMap<HD2_Alarm>
    {
        /// <summary>
        /// 设置列表
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel { FieldName = "Index",Name="Index"  },//序号
            new CSVModel { FieldName = "EmerSheetName",Name="EmerSheetName"  },//应急名称
            new CSVModel { FieldName = "AlarmType",Name="AlarmType"  },//报警类型
            new CSVModel { FieldName = "AlarmMode",Name="AlarmMode"  },//报警方式
            new CSVModel { FieldName = "AlarmRevertCh",Name="AlarmRevertCh"  },
            new CSVModel { FieldName = "LocalAlarm",Name="LocalAlarm"  },
            new CSVModel { FieldName = "AlarmToneMode",Name="AlarmToneMode"  },
            new CSVModel { FieldName = "AlarmCycle",Name="AlarmCycle"  },
            new CSVModel { FieldName = "AlarmDuration",Name="AlarmDuration"  },
            new CSVModel { FieldName = "AlarmInterval",Name="AlarmInterval"  },
            new CSVModel { FieldName = "AlarmMICTime",Name="AlarmMICTime"  },
        };

        public AlarmMap()
        {
            // The error column is mapped only when an entry named "Error" exists with IsExport set
            // to true. The list as initialized has no such entry, so the column is left out unless
            // one is added first.
            if (ItemsList?.Find((l) => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMessage).Name(ItemsList?.Find((l) => l.Name.Equals("Error"))?.ExportName ?? "Error");
            Map(m => m.Index).Name(ItemsList?.Find((l)=>l.Name.Equals("Index"))?.ExportName ?? "Index");
            // This lookup uses the key EmerSheetName rather than the property name, so the header
            // entry for AlarmSheetName must use that key.
            Map(m => m.AlarmSheetName).Name(ItemsList?.Find((l) => l.Name.Equals("EmerSheetName"))?.ExportName ?? "EmerSheetName");
            Map(m => m.AlarmTypeName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmType"))?.ExportName ?? "AlarmType");
            Map(m => m.AlarmModeName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmMode"))?.ExportName ?? "AlarmMode");
            Map(m => m.AlarmRevertChName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmRevertCh"))?.ExportName ?? "AlarmRevertCh");
            Map(m => m.LocalAlarmName).Name(ItemsList?.Find((l) => l.Name.Equals("LocalAlarm"))?.ExportName ?? "LocalAlarm");
            Map(m => m.AlarmToneModeName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmToneMode"))?.ExportName ?? "AlarmToneMode");
            Map(m => m.AlarmCycleName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmCycle"))?.ExportName ?? "AlarmCycle");
            Map(m => m.AlarmDurationName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmDuration"))?.ExportName ?? "AlarmDuration");
            Map(m => m.AlarmIntervalName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmInterval"))?.ExportName ?? "AlarmInterval");
            Map(m => m.AlarmMICTimeName).Name(ItemsList?.Find((l) => l.Name.Equals("AlarmMICTime"))?.ExportName ?? "AlarmMICTime");
        }
    }
}
