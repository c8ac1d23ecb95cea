/*
 * Describes how HD2_Channel rows are written to and read from CSV with CsvHelper. A static column
 * table, ItemsList, holds one CSVModel per column, keyed by Name, along with the channel field,
 * the property it is imported through, and type flags. The ChannelMap constructor looks up each
 * key in that table and registers the matching HD2_Channel member under the entry's ExportName.
 * When the entry or its ExportName is absent, the key itself becomes the header. The table is read
 * only while a map is being constructed, so edits to it affect maps built afterwards, not ones
 * that already exist.
 */
using ZentaRo.Model.Common;
using CsvHelper.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.HD2
{
    /// <summary>
    /// Most columns bind the member named by the entry's ImportName rather than its FieldName, so a
    /// channel mode goes through ChannelModeName under the 信道类型 key. Only Index, ChannelSheetName
    /// and the two frequency strings, whose ImportName equals their FieldName, bind the field of
    /// that name directly.
    /// </summary>
    public class ChannelMap : ClassMap<HD2_Channel>
    {
        /// <summary>
        /// Public, static and mutable, so every ChannelMap and any other code that changes it share
        /// one list. The constructor matches entries by Name only and reads nothing here but Name
        /// and IsExport. List.Find returns the first match, so if a Name is duplicated the earlier
        /// entry sets the header. Every entry before a match must have a non-null Name, because
        /// Find calls Name.Equals on each entry it visits.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel { FieldName = "Index", ImportName = "Index", Name = "Index"},
            new CSVModel { FieldName = "ChannelSheetName", ImportName = "ChannelSheetName", Name = "ChannelSheetName" },
            new CSVModel { FieldName = "ReciverFreStr", ImportName = "ReciverFreStr", Name = "RxFreq",  },
            new CSVModel { FieldName = "LaunchFreStr", ImportName = "LaunchFreStr", Name = "TxFreq" },
            new CSVModel { FieldName = "ChannelMode", ImportName = "ChannelModeName", Name = "信道类型", IsEnum=true},
            new CSVModel { FieldName = "BandWidth", ImportName = "BandWidthName", Name = "BandWidth", IsEnum=true},
            new CSVModel { FieldName = "ChannelPower", ImportName = "ChannelPowerName", Name = "LaunchPower", IsEnum=true,IsNeedT=true},
            new CSVModel { FieldName = "ReciverValue", ImportName = "ReciverValueIndexName", Name = "ReciverValueTypeIndex"},
            new CSVModel { FieldName = "LaunchValue", ImportName = "LaunchValueIndexName", Name = "LaunchValueTypeIndex"},
            new CSVModel { FieldName = "LaunchTime", ImportName = "LaunchTimeName", Name = "LaunchTime",IsEnum=true},
            new CSVModel { FieldName = "VoxLevel", ImportName = "VoxLevelName", Name = "Threshold_Vox",IsEnum=true},
            new CSVModel { FieldName = "IsVoxEnable", ImportName = "IsVoxEnableName", Name = "VoxSwitch",IsBool=true},
            new CSVModel { FieldName = "IsOffline_ReversalEnable", ImportName = "IsOffline_ReversalEnableName", Name = "IsOffline_ReversalEnable",IsEnum=true},
            new CSVModel { FieldName = "Auto_Scan", ImportName = "Auto_ScanName", Name = "AutoScan",IsBool=true},            
            new CSVModel { FieldName = "Emer_System", ImportName = "Emer_SystemName", Name = "EmergencySystem",IsEnum=true},
            new CSVModel { FieldName = "LoneWorker", ImportName = "LoneWorkerName", Name = "ChannelWorkAlone",IsBool=true},
            new CSVModel { FieldName = "VFOChFreStep", ImportName = "VFOChFreStepName", Name = "VFO步进频率",IsEnum=true},
            new CSVModel { FieldName = "DTMFEnable", ImportName = "DTMFEnableName", Name = "可选信令",IsEnum=true},
            new CSVModel { FieldName = "DTMF_System", ImportName = "DTMF_SystemName", Name = "DTMF_System",IsEnum=true},
            new CSVModel { FieldName = "LaunchPermissions", ImportName = "LaunchPermissionsName", Name = "LaunchPermission"},
            new CSVModel { FieldName = "Slot", ImportName = "SlotName", Name = "TimeSlot",IsEnum=true},
            new CSVModel { FieldName = "EncryptSwitch", ImportName = "EncryptSwitchName", Name = "Encryption",IsBool=true},
            new CSVModel { FieldName = "EncryptType", ImportName = "EncryptTypeName", Name = "EncryptType",IsEnum=true},
            new CSVModel { FieldName = "EncryptKey", ImportName = "EncryptKeyName", Name = "BasicEncrptyKey",IsEnum=true},
            new CSVModel { FieldName = "ColorCode", ImportName = "ColorCodeName", Name = "ColorCode",IsEnum=true},
            new CSVModel { FieldName = "MixedEnable", ImportName = "MixedEnableName", Name = "混杂使能",IsBool=true},
            new CSVModel { FieldName = "RxAllColorCode", ImportName = "RxAllColorCodeName", Name = "接收所有色码",IsBool=true},
            new CSVModel { FieldName = "RxAllPrivateCall", ImportName = "RxAllPrivateCallName", Name = "接收所有个呼",IsBool=true},
            new CSVModel { FieldName = "RxGroup", ImportName = "RxGroupName", Name = "RxGroup",IsEnum=true},
            new CSVModel { FieldName = "DMRWrokingMode", ImportName = "DMRWrokingModeName", Name = "DMRMode",IsEnum=true},
            new CSVModel { FieldName = "RadioId", ImportName = "RadioIdName", Name = "RadioId",IsEnum=true},
            new CSVModel { FieldName = "TxContactType", ImportName = "TxContactTypeName", Name = "发射联系人类型"},
            new CSVModel { FieldName = "TxContact", ImportName = "TxContactName", Name = "TXContactName"},
            new CSVModel { FieldName = "StunRXContact", ImportName = "StunRXContactName", Name = "遥毙联系人"},
            new CSVModel { FieldName = "WakeUpContact", ImportName = "WakeUpContactName", Name = "唤醒联系人"},
            new CSVModel { FieldName = "GpsContact", ImportName = "GpsContactName", Name = "GPSTXContactName"},
            new CSVModel { FieldName = "IsGpsEnable", ImportName = "IsGpsEnableName", Name = "GPS",IsBool=true},
            new CSVModel { FieldName = "TxGPSInfo", ImportName = "TxGPSInfoName", Name = "TxGPS",IsBool=true},
            new CSVModel { FieldName = "RxGPSInfo", ImportName = "RxGPSInfoName", Name = "RxGPS",IsBool=true},
            new CSVModel { FieldName = "GpsInfoTxInterval", ImportName = "GpsInfoTxIntervalName", Name = "TxInterval",IsEnum=true},
            new CSVModel { Name="Error" ,IsExport=false},
        };

        /// <summary>
        /// Each Map call registers one column, and by default CsvHelper orders columns by the order
        /// in which they were mapped, so the sequence below is the header order on write. Each
        /// header string is computed once, here, and later edits to ItemsList do not reach this
        /// instance.
        /// </summary>
        public ChannelMap()
        {
            // The Error entry is created with IsExport=false, so by default no ErrorMessage column
            // is mapped. It appears, as the first column, only if some code sets that entry's
            // IsExport to true before the map is built. If the entry is removed, the ?. chain
            // yields null, null == true is false, and the column is skipped.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                // The lookup is repeated to get the header, and "Error" is the header when the
                // entry's ExportName is null.
                Map(m => m.ErrorMessage, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // Every line below follows this pattern. ItemsList?. guards a null list, ?.ExportName
            // guards a missing entry, and ?? supplies the key as the header. For example, with no
            // entry named Index the header is Index, and the member is still mapped.
            Map(m => m.Index, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ChannelSheetName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("ChannelSheetName"))?.ExportName ?? "ChannelSheetName");
            // RxFreq and TxFreq, like the two value-index columns below, are converted through
            // MyStringConverter. The other columns use CsvHelper's default conversion for their
            // member types.
            Map(m => m.ReciverFreStr, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("RxFreq"))?.ExportName ?? "RxFreq").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchFreStr, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("TxFreq"))?.ExportName ?? "TxFreq").TypeConverter<MyStringConverter>();
            // The lookup key here is the entry's Name, 信道类型, while the member bound is
            // ChannelModeName, the entry's ImportName. Keys and members differ in the same way for
            // LaunchPower, VoxSwitch, TimeSlot and most of the columns below.
            Map(m => m.ChannelModeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("信道类型"))?.ExportName ?? "信道类型");
            Map(m => m.BandWidthName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            Map(m => m.ChannelPowerName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            // ReciverValueIndexName and LaunchValueIndexName are mapped under the keys
            // ReciverValueTypeIndex and LaunchValueTypeIndex.
            Map(m => m.ReciverValueIndexName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("ReciverValueTypeIndex"))?.ExportName ?? "ReciverValueTypeIndex").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchValueIndexName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchValueTypeIndex"))?.ExportName ?? "LaunchValueTypeIndex").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchTimeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchTime"))?.ExportName ?? "LaunchTime");
            Map(m => m.VoxLevelName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("Threshold_Vox"))?.ExportName ?? "Threshold_Vox");
            Map(m => m.IsVoxEnableName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("VoxSwitch"))?.ExportName ?? "VoxSwitch");
            Map(m => m.IsOffline_ReversalEnableName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            Map(m => m.Auto_ScanName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("AutoScan"))?.ExportName ?? "AutoScan");
            Map(m => m.Emer_SystemName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("EmergencySystem"))?.ExportName ?? "EmergencySystem");
            Map(m => m.LoneWorkerName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("ChannelWorkAlone"))?.ExportName ?? "ChannelWorkAlone");
            Map(m => m.VFOChFreStepName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("VFO步进频率"))?.ExportName ?? "VFO步进频率");
            Map(m => m.DTMFEnableName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("可选信令"))?.ExportName ?? "可选信令");
            Map(m => m.DTMF_SystemName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("DTMF_System"))?.ExportName ?? "DTMF_System");
            // The key is LaunchPermission while the member is LaunchPermissionsName. string.Equals
            // compares ordinally and case-sensitively, so the key must match the table's Name
            // exactly. A near miss falls back to the key itself as the header.
            Map(m => m.LaunchPermissionsName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.SlotName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("TimeSlot"))?.ExportName ?? "TimeSlot");
            Map(m => m.EncryptSwitchName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("Encryption"))?.ExportName ?? "Encryption");
            Map(m => m.EncryptTypeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("EncryptType"))?.ExportName ?? "EncryptType");
            // BasicEncrptyKey is spelled as it is in the table. Changing the spelling in only one
            // place would miss the entry, ignore any ExportName set on it, and head the column
            // with the new string.
            Map(m => m.EncryptKeyName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("BasicEncrptyKey"))?.ExportName ?? "BasicEncrptyKey");
            Map(m => m.ColorCodeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("ColorCode"))?.ExportName ?? "ColorCode");
            Map(m => m.MixedEnableName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("混杂使能"))?.ExportName ?? "混杂使能");
            Map(m => m.RxAllColorCodeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("接收所有色码"))?.ExportName ?? "接收所有色码");
            Map(m => m.RxAllPrivateCallName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("接收所有个呼"))?.ExportName ?? "接收所有个呼");
            Map(m => m.RxGroupName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("RxGroup"))?.ExportName ?? "RxGroup");
            Map(m => m.DMRWrokingModeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("DMRMode"))?.ExportName ?? "DMRMode");
            Map(m => m.RadioIdName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("RadioId"))?.ExportName ?? "RadioId");
            Map(m => m.TxContactTypeName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("发射联系人类型"))?.ExportName ?? "发射联系人类型");
            // The key TXContactName differs in case from the member TxContactName. Only the key
            // has to match the table, and the ordinal comparison would treat TxContactName as a
            // different Name.
            Map(m => m.TxContactName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("TXContactName"))?.ExportName ?? "TXContactName");
            Map(m => m.StunRXContactName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("遥毙联系人"))?.ExportName ?? "遥毙联系人");
            // The contact columns keep the same pattern: each header comes from the table entry
            // whose Name equals the key, and the fallback is that key.
            Map(m => m.WakeUpContactName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("唤醒联系人"))?.ExportName ?? "唤醒联系人");
            // This fallback equals the key it looks up, like the other columns. Keep any change
            // here in step with line 97.
            Map(m => m.GpsContactName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("GPSTXContactName"))?.ExportName ?? "GPSTXContactName");
            // The GPS group closes the map. If the table's entry were renamed away from the key
            // GPS, this column would still be mapped, headed GPS, and the renamed entry's
            // ExportName would go unused.
            Map(m => m.IsGpsEnableName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("GPS"))?.ExportName ?? "GPS");
            Map(m => m.TxGPSInfoName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("TxGPS"))?.ExportName ?? "TxGPS");
            Map(m => m.RxGPSInfoName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("RxGPS"))?.ExportName ?? "RxGPS");
            // TxInterval is the last column. A new column needs both a Map call here and, for a
            // custom header, a table entry with a matching Name, since the table alone registers
            // nothing.
            Map(m => m.GpsInfoTxIntervalName, useParameterConstructor: true).Name(ItemsList?.Find(l => l.Name.Equals("TxInterval"))?.ExportName ?? "TxInterval");
        }

        // CsvHelper's Map has no useParameterConstructor; the flag is its second argument,
        // useExistingMap, as the other maps pass it (Map(m => ..., true)).
        MemberMap<HD2_Channel, TMember> Map<TMember>(System.Linq.Expressions.Expression<Func<HD2_Channel, TMember>> expression, bool useParameterConstructor) => base.Map(expression, useParameterConstructor);
    }
}
