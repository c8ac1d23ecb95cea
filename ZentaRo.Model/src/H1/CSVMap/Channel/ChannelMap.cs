/*
 * Defines the CsvHelper mapping between H1_Channel objects and channel CSV rows, taking header
 * text from a shared static catalogue of column entries. Each catalogue entry has a lookup Name
 * plus optional enum, bool, numeric-range and export flags. The constructor finds an entry by Name
 * and uses its ExportName as the header, falling back to a fixed string when the entry or its
 * ExportName is missing. Headers are resolved inside the constructor, so a change to an entry's
 * ExportName or IsExport only takes effect if it happens before the map is built, and column order
 * follows the order of the Map calls.
 */
using System;
using System.Collections.Generic;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;

namespace ZentaRo.Model.Spec.H1.CSVMap.Channel
{
    /// <summary>
    /// Every member is mapped explicitly and nothing is auto-mapped, so an H1_Channel property with
    /// no Map call here is neither read nor written.
    /// </summary>
    public class ChannelMap: ClassMap<H1_Channel>
    {
        public static bool IsExport { get; set; } = true;
        /// <summary>
        /// The catalogue is static and shared, so an edit to one of its entries reaches every
        /// ChannelMap constructed afterward. Entries are matched by Name only, and List.Find
        /// returns the first hit, so a duplicate Name would hide the later entry. Each entry sets
        /// Name, which the lookups need because they call Equals on it. The numeric ranges work out
        /// to these counts: -1250 to 1250 in steps of 10 spans 251 values, and the three TOT ranges
        /// span 11, 61 and 256 values. The Error entry starts with IsExport set to false.
        /// </summary>
        public static List<CSVModel> ChannelList = new List<CSVModel>()
            {
                new CSVModel() { FieldName = "ChNum", Name = "ChannelNumber" },
                new CSVModel() { FieldName = "ChName", Name = "ChannelName" },
                new CSVModel() { FieldName = "RxFrequencyStr", Name = "ReciverFre" },
                new CSVModel() { FieldName = "TxFrequencyStr", Name = "LaunchFre" },
                new CSVModel() { FieldName = "AdjFrequencyName", Name = "ADJFreq.[Hz]",IsNum=true,MinNum=Convert.ToDecimal(value:-1250),MaxNum= Convert.ToDecimal(value: 1250),StepNum= Convert.ToDecimal(value: 10) },
                new CSVModel() { FieldName = "ChType", Name = "信道类型" },
                new CSVModel() { FieldName = "Power", Name = "LaunchPower",IsEnum=true, IsNeedT=true },
                new CSVModel() { FieldName = "BandWidth", Name = "BandWidth" ,IsEnum=true},
                new CSVModel() { FieldName = "BusyLock", Name = "LaunchPermission",IsEnum=true, IsNeedT=true },
                new CSVModel() { FieldName = "ScanList", Name = "ScanList" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "TxTimeoutTime", Name = "TXTimeoutTime" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "TOTPreAlertTime", Name = "TOTPreAlertTime" ,IsEnum=true, MinNum=Convert.ToDecimal(value:0),MaxNum= Convert.ToDecimal(value: 10),StepNum= Convert.ToDecimal(value: 1) },
                new CSVModel() { FieldName = "TOTRekeyTime", Name = "TOTRekeyTime" ,IsEnum=true, MinNum=Convert.ToDecimal(value:0),MaxNum= Convert.ToDecimal(value: 60),StepNum= Convert.ToDecimal(value: 1) },
                new CSVModel() { FieldName = "TOTResetTime", Name = "TOTResetTime" ,IsEnum=true, MinNum=Convert.ToDecimal(value:0),MaxNum= Convert.ToDecimal(value: 255),StepNum= Convert.ToDecimal(value: 1) },
                new CSVModel() { FieldName = "TxProhibit", Name = "RXOnly",IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "IsOffline_ReversalEnable", Name = "IsOffline_ReversalEnable" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "WorkAlone", Name = "LoneWorker",IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "DecSubToneStr", Name = "CTCSS/DCS 解码"},
                new CSVModel() { FieldName = "EncSubToneStr", Name = "CTCSS/DCS 编码"},
                new CSVModel() { FieldName = "OptionSignal", Name = "可选信令" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "PTTID", Name = "PTTID",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "RXSignalingSystem", Name = "RXSignalingSystem",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "DTMFID", Name = "DTMFIDCode"},
                new CSVModel() { FieldName = "RxSqlMode", Name = "RxSquelchMode",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "SqlLevel", Name = "CarrierSquelchLevel",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "EmergencySystem", Name = "EmergencySystem",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "TXContactNameType", Name = "发射联系人类型" },
                new CSVModel() { FieldName = "TXContactName", Name = "TXContactName"},
                new CSVModel() { FieldName = "ColorCode", Name = "ColorCode",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "SlotOperation", Name = "SlotOperation" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "DMR_Mode", Name = "DMRMode",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "RadioID", Name = "RadioChannelID" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "RxGroupList", Name = "RXGroupList" ,IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "Encrypt", Name = "Encrypt",IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "EncryptType", Name = "EncryptType",IsEnum=true, IsNeedT=true},
                new CSVModel() { FieldName = "BaiscEncrypt", Name = "BasicEncrptyKey" },
                new CSVModel() { FieldName = "EncryptKey", Name = "AdvancedEncryptKey" },
                new CSVModel() { FieldName = "CallAffirm", Name = "CallConfirmed" ,IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "Ranging", Name = "Ranging",IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "MessageAffirm", Name = "SMSConfirmed",IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "SameFreTransfer", Name = "同频中转" ,IsBool=true, IsNeedT=true},
                new CSVModel() { FieldName = "APRSReceive", Name = "APRS接收",IsBool=true, IsNeedT=true},
                new CSVModel() { Name = "Error", IsExport=false},
            };
        /// <summary>
        /// Each header lookup runs a fresh linear search of the catalogue. The catalogue's
        /// initializer assigns no ExportName, so unless one is set afterward, every column here
        /// gets its fallback header.
        /// </summary>
        public ChannelMap()
        {
            // The error column is added only when the Error entry exists and its IsExport is
            // exactly true. A missing entry yields null, which fails the == true test, and with
            // the initializer's value of false the column is skipped.
            if (ChannelList?.Find(l=>l.Name.Equals("Error"))?.IsExport == true)
            {
                // This is registered before every other column, so when enabled it becomes the
                // first column of the file.
                Map(m => m.ErrorMessage, true).Name(ChannelList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // Lookup keys are entry Names, not FieldNames. For example, the ChannelNumber entry,
            // whose FieldName is ChNum, supplies the header for ChNumStr.
            Map(m => m.ChNumStr, true).Name(ChannelList?.Find(l => l.Name.Equals("ChannelNumber"))?.ExportName ?? "ChannelNumber");
            Map(m => m.ChName, true).Name(ChannelList?.Find(l => l.Name.Equals("ChannelName"))?.ExportName ?? "ChannelName");
            // Both frequency columns go through MyStringConverter instead of CsvHelper's default
            // conversion.
            Map(m => m.RxFrequencyStr, true).Name(ChannelList?.Find(l => l.Name.Equals("ReciverFre"))?.ExportName ?? "ReciverFre").TypeConverter<MyStringConverter>();
            Map(m => m.TxFrequencyStr, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchFre"))?.ExportName ?? "LaunchFre").TypeConverter<MyStringConverter>();
            // The lookup key and the fallback differ here: the entry is found by its Chinese Name,
            // but a missing ExportName falls back to the English header ChannelType. The
            // option-signal and TX-contact-type columns below follow the same pattern.
            Map(m => m.ChTypeName, true).Name(ChannelList?.Find(l => l.Name.Equals("信道类型"))?.ExportName ?? "ChannelType");
            Map(m => m.PowerName, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            Map(m => m.BandWidthName, true).Name(ChannelList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            // The decode and encode tone columns share the fallback header "CTCSS/DCS"; if neither
            // entry supplies an ExportName, both columns get the same header, so on import the
            // encode column reads the second column carrying that header.
            Map(m => m.DecSubToneStr, true).Name(ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 解码"))?.ExportName ?? "CTCSS/DCS").TypeConverter<MyStringConverter>();
            // NameIndex compares the two resolved headers. If they are equal, for example both
            // CTCSS/DCS when neither entry has an ExportName, the index is 1. If the headers are
            // distinct, the index is 0, because each header is then unique in the file.
            Map(m => m.EncSubToneStr, true).Name(ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 编码"))?.ExportName ?? "CTCSS/DCS").NameIndex((ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 编码"))?.ExportName ?? "CTCSS/DCS") == (ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 解码"))?.ExportName ?? "CTCSS/DCS") ? 1 : 0).TypeConverter<MyStringConverter>();
            
            Map(m => m.TXContactNameTypeName, true).Name(ChannelList?.Find(l => l.Name.Equals("发射联系人类型"))?.ExportName ?? "TXContactNameType");
            Map(m => m.TXContactNameName, true).Name(ChannelList?.Find(l => l.Name.Equals("TXContactName"))?.ExportName ?? "TXContactName");
            Map(m => m.RadioIDName, true).Name(ChannelList?.Find(l => l.Name.Equals("RadioChannelID"))?.ExportName ?? "RadioChannelID");
            Map(m => m.OptionSignalName, true).Name(ChannelList?.Find(l => l.Name.Equals("可选信令"))?.ExportName ?? "OptionSignal");
            // The catalogue lists AdjFrequencyName with the -1250 to 1250 range, but this line
            // only sets the header and applies no range check of its own.
            Map(m => m.AdjFrequencyName, true).Name(ChannelList?.Find(l => l.Name.Equals("ADJFreq.[Hz]"))?.ExportName ?? "ADJFreq.[Hz]");
            Map(m => m.BusyLockName, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.ScanListName, true).Name(ChannelList?.Find(l => l.Name.Equals("ScanList"))?.ExportName ?? "ScanList");
            Map(m => m.TxTimeoutTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TXTimeoutTime"))?.ExportName ?? "TXTimeoutTime");
            Map(m => m.TOTPreAlertTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTPreAlertTime"))?.ExportName ?? "TOTPreAlertTime");
            Map(m => m.TOTRekeyTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTRekeyTime"))?.ExportName ?? "TOTRekeyTime");
            Map(m => m.TOTResetTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTResetTime"))?.ExportName ?? "TOTResetTime");
            Map(m => m.TxProhibitName, true).Name(ChannelList?.Find(l => l.Name.Equals("RXOnly"))?.ExportName ?? "RXOnly");
            Map(m => m.IsOffline_ReversalEnableName, true).Name(ChannelList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            Map(m => m.WorkAloneName, true).Name(ChannelList?.Find(l => l.Name.Equals("LoneWorker"))?.ExportName ?? "LoneWorker");
            Map(m => m.EmergencySystemName, true).Name(ChannelList?.Find(l => l.Name.Equals("EmergencySystem"))?.ExportName ?? "EmergencySystem");
            Map(m => m.PTTIDName, true).Name(ChannelList?.Find(l => l.Name.Equals("PTTID"))?.ExportName ?? "PTTID");
            Map(m => m.RXSignalingSystemName, true).Name(ChannelList?.Find(l => l.Name.Equals("RXSignalingSystem"))?.ExportName ?? "RXSignalingSystem");
            // Unlike its neighbours, this column maps DTMFID directly rather than a companion Name
            // property.
            Map(m => m.DTMFID, true).Name(ChannelList?.Find(l => l.Name.Equals("DTMFIDCode"))?.ExportName ?? "DTMFIDCode");
            Map(m => m.RxSqlModeName, true).Name(ChannelList?.Find(l => l.Name.Equals("RxSquelchMode"))?.ExportName ?? "RxSquelchMode");
            Map(m => m.SqlLevelName, true).Name(ChannelList?.Find(l => l.Name.Equals("CarrierSquelchLevel"))?.ExportName ?? "CarrierSquelchLevel");
            Map(m => m.ColorCodeName, true).Name(ChannelList?.Find(l => l.Name.Equals("ColorCode"))?.ExportName ?? "ColorCode");
            Map(m => m.SlotOperationName, true).Name(ChannelList?.Find(l => l.Name.Equals("SlotOperation"))?.ExportName ?? "SlotOperation");
            Map(m => m.DMR_ModeName, true).Name(ChannelList?.Find(l => l.Name.Equals("DMRMode"))?.ExportName ?? "DMRMode");
            Map(m => m.RxGroupListName, true).Name(ChannelList?.Find(l => l.Name.Equals("RXGroupList"))?.ExportName ?? "RXGroupList");
            Map(m => m.EncryptName, true).Name(ChannelList?.Find(l => l.Name.Equals("Encrypt"))?.ExportName ?? "Encrypt");
            Map(m => m.EncryptTypeName, true).Name(ChannelList?.Find(l => l.Name.Equals("EncryptType"))?.ExportName ?? "EncryptType");
            // BaiscEncrypt is mapped directly. The key BasicEncrptyKey must match the catalogue's
            // spelling exactly, because string.Equals is an ordinal, case-sensitive comparison.
            Map(m => m.BaiscEncrypt, true).Name(ChannelList?.Find(l => l.Name.Equals("BasicEncrptyKey"))?.ExportName ?? "BasicEncrptyKey");
            Map(m => m.EncryptKeyName, true).Name(ChannelList?.Find(l => l.Name.Equals("AdvancedEncryptKey"))?.ExportName ?? "AdvancedEncryptKey");
            Map(m => m.CallAffirmName, true).Name(ChannelList?.Find(l => l.Name.Equals("CallConfirmed"))?.ExportName ?? "CallConfirmed");
            Map(m => m.RangingName, true).Name(ChannelList?.Find(l => l.Name.Equals("Ranging"))?.ExportName ?? "Ranging");
            Map(m => m.MessageAffirmName, true).Name(ChannelList?.Find(l => l.Name.Equals("SMSConfirmed"))?.ExportName ?? "SMSConfirmed");
            // The entry Name and the fallback are the same Chinese text, so the header is that
            // text unless an ExportName is set. The next line works the same way.
            Map(m => m.SameFreTransferName, true).Name(ChannelList?.Find(l => l.Name.Equals("同频中转"))?.ExportName ?? "同频中转");
            Map(m => m.APRSReceiveName, true).Name(ChannelList?.Find(l => l.Name.Equals("APRS接收"))?.ExportName ?? "APRS接收");
        }
    }
}
