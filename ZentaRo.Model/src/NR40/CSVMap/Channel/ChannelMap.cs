/*
 * Defines how NR40_Channel records map to CSV columns through CsvHelper. The constructor runs a
 * fixed sequence of Map calls. For each column it looks up the ChannelList entry whose Name equals
 * a literal key and takes that entry's ExportName as the header. It falls back to the key itself
 * when the list, the entry or its ExportName is null. ChannelList is a public static list, so its
 * contents when a map is constructed decide the headers and whether the error column exists.
 */
namespace ZentaRo.Model.Spec.NR40.CSVMap.Channel
{
    public class ChannelMap : CsvHelper.Configuration.ClassMap<NR40_Channel>
    {
        /// <summary>
        /// Headers are resolved once here, so edits to ChannelList made after a map instance is
        /// built do not reach that instance; a new ChannelMap picks them up. Columns take their
        /// position from the order of the Map calls below, not from the order of ChannelList, so
        /// moving a Map call moves its column.
        /// </summary>
        public ChannelMap()
        {
            // The error column appears only when an entry named Error exists and its IsExport is
            // exactly true. With the list as initialised, IsExport is false, so the column is
            // skipped. If ChannelList is null the test becomes null == true, which is false, so it
            // is skipped then too. When present, it is mapped before every other column.
            if (ChannelList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage, true).Name(ChannelList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");//错误
            }
            // Each lookup uses string.Equals, an ordinal case-sensitive match, and List.Find,
            // which returns the first match. With duplicate Names the earliest entry wins. A key
            // that matches nothing, for example because its spacing differs, silently becomes the
            // header as written. The keys must therefore stay identical to the Name values in
            // ChannelList.
            Map(m => m.ChNumStr, true).Name(ChannelList?.Find(l => l.Name.Equals("ChannelNumber"))?.ExportName ?? "ChannelNumber");//信道号
            // Some keys are Chinese text; they are matched, and on fallback written as the header,
            // exactly as they appear here.
            Map(m => m.ChName, true).Name(ChannelList?.Find(l => l.Name.Equals("信道名称"))?.ExportName ?? "信道名称");//信道名字
            // The two frequency columns and the two CTCSS/DCS columns pass through
            // MyStringConverter. Every other column uses CsvHelper's default conversion for its
            // member type, so a new column needing the same handling must add its own
            // TypeConverter call.
            Map(m => m.RxFrequencyStr, true).Name(ChannelList?.Find(l => l.Name.Equals("ReciverFre"))?.ExportName ?? "ReciverFre").TypeConverter<Model.Common.MyStringConverter>();//接收频率
            Map(m => m.TxFrequencyStr, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchFre"))?.ExportName ?? "LaunchFre").TypeConverter<Model.Common.MyStringConverter>();//发射频率
            Map(m => m.ChTypeName, true).Name(ChannelList?.Find(l => l.Name.Equals("信道类型"))?.ExportName ?? "信道类型");//信道类型
            Map(m => m.PowerName, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");//发射功率
            Map(m => m.BandWidthName, true).Name(ChannelList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");//带宽
            // This key includes a space and a slash and must match its ChannelList Name character
            // for character, space included.
            Map(m => m.DecSubToneStr, true).Name(ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 解码"))?.ExportName ?? "CTCSS/DCS 解码").TypeConverter<Model.Common.MyStringConverter>();//CTCSS/DCS 解码
            Map(m => m.EncSubToneStr, true).Name(ChannelList?.Find(l => l.Name.Equals("CTCSS/DCS 编码"))?.ExportName ?? "CTCSS/DCS 编码").TypeConverter<Model.Common.MyStringConverter>();//CTCSS/DCS 编码
            Map(m => m.TXContactNameName, true).Name(ChannelList?.Find(l => l.Name.Equals("TXContactName"))?.ExportName ?? "TXContactName");//呼叫联系人
            Map(m => m.RadioIDName, true).Name(ChannelList?.Find(l => l.Name.Equals("RadioChannelID"))?.ExportName ?? "RadioChannelID");//无线电通道 ID
            // The ChannelList entry for this key also carries IsNum with MinNum -1250, MaxNum 1250
            // and StepNum 10, a span of 2500 that holds 251 values at steps of 10. This
            // constructor reads none of those fields, so the map itself applies no range to the
            // column.
            Map(m => m.AdjFrequencyName, true).Name(ChannelList?.Find(l => l.Name.Equals("ADJFreq.[Hz]"))?.ExportName ?? "ADJFreq.[Hz]");//交互频率
            Map(m => m.BusyLockName, true).Name(ChannelList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");//发射许可
            Map(m => m.ScanListName, true).Name(ChannelList?.Find(l => l.Name.Equals("ScanList"))?.ExportName ?? "ScanList");//扫描列表
            Map(m => m.TxTimeoutTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TXTimeoutTime"))?.ExportName ?? "TXTimeoutTime");//发射超时时间
            Map(m => m.TOTPreAlertTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTPreAlertTime"))?.ExportName ?? "TOTPreAlertTime");//超时报警时间
            Map(m => m.TOTRekeyTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTRekeyTime"))?.ExportName ?? "TOTRekeyTime");//超时锁定时间
            Map(m => m.TOTResetTimeName, true).Name(ChannelList?.Find(l => l.Name.Equals("TOTResetTime"))?.ExportName ?? "TOTResetTime");//超时复位时间
            Map(m => m.TxProhibitName, true).Name(ChannelList?.Find(l => l.Name.Equals("RXOnly"))?.ExportName ?? "RXOnly");//仅接收
            Map(m => m.IsOffline_ReversalEnableName, true).Name(ChannelList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");//脱网对比反转
            Map(m => m.WorkAloneName, true).Name(ChannelList?.Find(l => l.Name.Equals("LoneWorker"))?.ExportName ?? "LoneWorker");//单独工作
            Map(m => m.EmergencySystemName, true).Name(ChannelList?.Find(l => l.Name.Equals("EmergencySystem"))?.ExportName ?? "EmergencySystem");//紧急系统
            Map(m => m.EmergencyAlarmIndicationName, true).Name(ChannelList?.Find(l => l.Name.Equals("EmergencyAlarmIndication"))?.ExportName ?? "EmergencyAlarmIndication");//紧急警报指示
            Map(m => m.EmergencyAlarmAckName, true).Name(ChannelList?.Find(l => l.Name.Equals("EmergencyAlarmAck"))?.ExportName ?? "EmergencyAlarmAck");//紧急警报响应
            Map(m => m.EmergencyCallIndicationName, true).Name(ChannelList?.Find(l => l.Name.Equals("EmergencyCallIndication"))?.ExportName ?? "EmergencyCallIndication");//紧急呼叫指示
            Map(m => m.IsScramblerName, true).Name(ChannelList?.Find(l => l.Name.Equals("扰频开关"))?.ExportName ?? "扰频开关");//扰频开关
            Map(m => m.ScramblerName, true).Name(ChannelList?.Find(l => l.Name.Equals("扰频"))?.ExportName ?? "扰频");//扰频
            Map(m => m.ColorCodeName, true).Name(ChannelList?.Find(l => l.Name.Equals("ColorCode"))?.ExportName ?? "ColorCode");//ColorCode
            Map(m => m.SlotOperationName, true).Name(ChannelList?.Find(l => l.Name.Equals("SlotOperation"))?.ExportName ?? "SlotOperation");//时隙
            Map(m => m.DMR_ModeName, true).Name(ChannelList?.Find(l => l.Name.Equals("DMRMode"))?.ExportName ?? "DMRMode");//DMR模式
            Map(m => m.RxGroupListName, true).Name(ChannelList?.Find(l => l.Name.Equals("RXGroupList"))?.ExportName ?? "RXGroupList");//接收群组列表
            Map(m => m.EncryptName, true).Name(ChannelList?.Find(l => l.Name.Equals("Encrypt"))?.ExportName ?? "Encrypt");//加密
            Map(m => m.EncryptTypeName, true).Name(ChannelList?.Find(l => l.Name.Equals("EncryptType"))?.ExportName ?? "EncryptType");//加密类型
            // BaiscEncrypt and the BasicEncrptyKey key are used as spelled; the key must keep that
            // spelling to match its ChannelList entry.
            Map(m => m.BaiscEncrypt, true).Name(ChannelList?.Find(l => l.Name.Equals("BasicEncrptyKey"))?.ExportName ?? "BasicEncrptyKey");//基本加密密钥
            Map(m => m.EncryptKeyName, true).Name(ChannelList?.Find(l => l.Name.Equals("AdvancedEncryptKey"))?.ExportName ?? "AdvancedEncryptKey");//高级加密密钥
            Map(m => m.CallAffirmName, true).Name(ChannelList?.Find(l => l.Name.Equals("CallConfirmed"))?.ExportName ?? "CallConfirmed");//电话确认
            Map(m => m.RangingName, true).Name(ChannelList?.Find(l => l.Name.Equals("Ranging"))?.ExportName ?? "Ranging");//测距
            // This is the last mapped column, so a Map call added below it is written after
            // SMSConfirmed. A configurable header for a new column also needs a matching
            // ChannelList entry.
            Map(m => m.MessageAffirmName, true).Name(ChannelList?.Find(l => l.Name.Equals("SMSConfirmed"))?.ExportName ?? "SMSConfirmed");//短信确认
        }

        /// <summary>
        /// Header table shared by every ChannelMap. The constructor reads only Name, ExportName and
        /// IsExport from these entries; FieldName, IsEnum, IsBool, IsNeedT and the numeric limits
        /// are not read by this class. The final Error entry has no FieldName and starts with
        /// IsExport false. That keeps the error column out of any map built before the flag is
        /// changed.
        /// </summary>
        public static List<Model.Common.CSVModel> ChannelList = new List<Model.Common.CSVModel>()
        {
            new Model.Common.CSVModel(){ FieldName = "ChNum", Name = "ChannelNumber"},
            new Model.Common.CSVModel(){ FieldName = "ChName", Name = "信道名称"},
            new Model.Common.CSVModel(){ FieldName = "RxFrequencyStr", Name = "ReciverFre"},
            new Model.Common.CSVModel(){ FieldName = "TxFrequencyStr", Name = "LaunchFre"},
            new Model.Common.CSVModel(){ FieldName = "AdjFrequencyName", Name = "ADJFreq.[Hz]", IsNum = true, MinNum = -1250, MaxNum = 1250, StepNum = 10},
            new Model.Common.CSVModel(){ FieldName = "ChType", Name = "信道类型"},
            new Model.Common.CSVModel(){ FieldName = "Power", Name = "LaunchPower", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "BandWidth", Name = "BandWidth", IsEnum = true},
            new Model.Common.CSVModel(){ FieldName = "BusyLock", Name = "LaunchPermission", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "ScanList", Name = "ScanList", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "TxTimeoutTime", Name = "TXTimeoutTime", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "TOTPreAlertTime", Name = "TOTPreAlertTime", IsEnum = true },
            new Model.Common.CSVModel(){ FieldName = "TOTRekeyTime", Name = "TOTRekeyTime", IsEnum = true },
            new Model.Common.CSVModel(){ FieldName = "TOTResetTime", Name = "TOTResetTime", IsEnum = true },
            new Model.Common.CSVModel(){ FieldName = "TxProhibit", Name = "RXOnly", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "IsOffline_ReversalEnable", Name = "IsOffline_ReversalEnable", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "WorkAlone", Name = "LoneWorker", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "DecSubToneStr", Name = "CTCSS/DCS 解码", IsEnum = true},
            new Model.Common.CSVModel(){ FieldName = "EncSubToneStr", Name = "CTCSS/DCS 编码", IsEnum = true},
            new Model.Common.CSVModel(){ FieldName = "EmergencySystem", Name = "EmergencySystem", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){FieldName = "IsScrambler", Name = "扰频开关", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){FieldName = "Scrambler", Name = "扰频", IsEnum = true, IsNeedT = false },
            new Model.Common.CSVModel(){ FieldName = "EmergencyAlarmIndication", Name = "EmergencyAlarmIndication", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "EmergencyAlarmAck", Name = "EmergencyAlarmAck", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "EmergencyCallIndication", Name = "EmergencyCallIndication", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "TXContactName", Name = "TXContactName"},
            new Model.Common.CSVModel(){ FieldName = "ColorCode", Name = "ColorCode", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "SlotOperation", Name = "SlotOperation", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "DMR_Mode", Name = "DMRMode", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "RadioID", Name = "RadioChannelID", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "RxGroupList", Name = "RXGroupList", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "Encrypt", Name = "Encrypt", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "EncryptType", Name = "EncryptType", IsEnum = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "BaiscEncrypt", Name = "BasicEncrptyKey"},
            new Model.Common.CSVModel(){ FieldName = "EncryptKey", Name = "AdvancedEncryptKey",},
            new Model.Common.CSVModel(){ FieldName = "CallAffirm", Name = "CallConfirmed", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "Ranging", Name = "Ranging", IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ FieldName = "MessageAffirm", Name = "SMSConfirmed",IsBool = true, IsNeedT = true },
            new Model.Common.CSVModel(){ Name="Error", IsExport=false},
        };
    }
}
