/*
 * Holds the settings of one radio channel as a flat set of auto-properties, most of them an int?,
 * double? or bool value paired with a string twin ending in Name or Str. The using brings in
 * ComBoboxType for TXContactNameList. Initializers give a new channel starting values, such as
 * 440.0 for both frequencies, SqlLevel 2 and Power 1, while most string twins start null. Nothing
 * in the class links a value to its twin, checks a range or raises a change event, so code that
 * edits one side has to update the other itself.
 */
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec.H1.List
{
    /// <summary>
    /// Every member is an auto-property without validation, so any value is stored exactly as
    /// given, including null for the int? fields, negative numbers and empty strings.
    /// </summary>
    public class H1_Channel
    {
        /// <summary>
        /// Index is a string, while ChNum and RealChNum are int? with separate string forms
        /// (ChNumStr, ShowChNum). None of them has an initializer, so a freshly constructed channel
        /// has null in all five until a caller fills them.
        /// </summary>
        public string Index { get; set; }
        public int? ChNum { get; set; }
        public string ChNumStr { get; set; }
        public int? RealChNum { get; set; }
        public string ShowChNum { get; set; }

        /// <summary>
        /// 信道名称
        /// </summary>
        public string ChName { get; set; }
        public int? ChanelRvd { get; set; }
        /// <summary>
        /// 接收频率
        /// </summary>
        public double? RxFrequency { get; set; } = 440.0;
        /// <summary>
        /// TxFrequency starts at the same 440.0 as RxFrequency, so a new channel transmits and
        /// receives on one value until either is changed.
        /// </summary>
        public double? TxFrequency { get; set; } = 440.0;
        /// <summary>
        /// 接收频率
        /// </summary>
        public string RxFrequencyStr { get; set; } = "440.00000";
        /// <summary>
        /// The string defaults match the doubles written with five decimals: 440.0 becomes
        /// "440.00000". They are independent auto-properties, so assigning TxFrequency = 145.5
        /// leaves TxFrequencyStr at "440.00000" until it is set as well.
        /// </summary>
        public string TxFrequencyStr { get; set; } = "440.00000";
        /// <summary>
        /// 微调频点
        /// </summary>
        public int? AdjFrequency { get; set; } = 0;

        /// <summary>
        /// 微调频点
        /// </summary>
        public string AdjFrequencyName { get; set; } = "0";
        /// <summary>
        /// 发射禁止
        /// </summary>
        public bool TxProhibit { get; set; }
        /// <summary>
        /// From here on, each bool setting has a string twin with no initializer, so the twin is
        /// null on construction while the bool is false. AdjFrequencyName ("0") is the one Name
        /// string above that starts with a value.
        /// </summary>
        public string TxProhibitName { get; set; }
        public bool TalkAround { get; set; }
        public string TalkAroundName { get; set; }
        public bool Reverse { get; set; }
        public string ReverseName { get; set; }
        public string IsOffline_ReversalEnableName { get; set; }
        public bool WorkAlone { get; set; }
        public string WorkAloneName { get; set; }
        /// <summary>
        /// 发射超时时间
        /// </summary>
        public int? TxTimeoutTime { get; set; } = 0;
        public string TxTimeoutTimeName { get; set; }
        /// <summary>
        /// The three TOT values start at 3, 15 and 10 while TxTimeoutTime starts at 0, and their
        /// Name strings all start null.
        /// </summary>
        public int? TOTPreAlertTime { get; set; } = 3;
        public string TOTPreAlertTimeName { get; set; }
        public int? TOTRekeyTime { get; set; } = 15;
        public string TOTRekeyTimeName { get; set; }
        public int? TOTResetTime { get; set; } = 10;
        public string TOTResetTimeName { get; set; }
        public int? ScanList { get; set; } = 0;
        public string ScanListName { get; set; }
        public int? ChType { get; set; } = 1;
        public string ChTypeName { get; set; }
        /// <summary>
        /// 发射功率
        /// </summary>
        public int? Power { get; set; } = 1;
        public string PowerName { get; set; }
        public string PTTIDName { get; set; }
        /// <summary>
        /// 信道宽度
        /// </summary>
        public int? BandWidth { get; set; } = 0;
        public string BandWidthName { get; set; }
        /// <summary>
        /// 接收专属CTCSS/DCS码
        /// </summary>
        public int? DecSubToneType { get; set; } = 0;
        public string DecSubToneTypeName { get; set; }
        public int? DecSubTone { get; set; } = 0;
        public string DecSubToneStr { get; set; }
        /// <summary>
        /// 发射专属CTCSS/DCS
        /// </summary>
        public int? EncSubToneType { get; set; } = 0;
        public int? EncSubTone { get; set; } = 0;
        public string EncSubToneStr { get; set; }
        public int? RadioID { get; set; } = 0;
        public string RadioIDName { get; set; }
        public int? OptionSignal { get; set; } = 0;
        public string OptionSignalName { get; set; }
        /// <summary>
        /// OptionSignalList has no initializer, so it is null on a new channel; a caller must
        /// assign a list before adding to it, or Add throws NullReferenceException.
        /// </summary>
        public List<string> OptionSignalList { get; set; }
        /// <summary>
        /// Status is the one bool here that starts true; every other bool starts false, either by
        /// default or explicitly, as Encrypt does.
        /// </summary>
        public bool Status { get; set; } = true;

        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public int? PTTID { get; set; } = 0;
        /// <summary>
        /// DTMFID is kept as a string, so its leading zeros survive: "001" stays three characters,
        /// whereas an int would hold 1.
        /// </summary>
        public string DTMFID { get; set; } = "001";
        public int? RxSqlMode { get; set; } = 0;
        public string RxSqlModeName { get; set; }
        public int? MoniSqlMode { get; set; } = 0;
        public string MoniSqlModeName { get; set; }
        public int? ChChangeSqlMode { get; set; } = 0;
        public string ChChangeSqlModeName { get; set; }
        /// <summary>
        /// 讲话限制的等级。低限制只有在强信号下能讲，高限制在弱信号下能讲。
        /// 对于SRG2200对应：
        /// 车载静噪：宽松、中等、严格
        /// 手持静噪：灵敏、正常、严格
        /// </summary>
        public int? SqlLevel { get; set; } = 2;
        public string SqlLevelName { get; set; }
        /// <summary>
        /// 报警系统
        /// </summary>
        public int? AnaAlarmSys { get; set; } = 0;
        public string AnaAlarmSysName { get; set; }
        /// <summary>
        /// 低电告警复位模式
        /// </summary>
        public int? RstMode { get; set; } = 0;
        public string RstModeName { get; set; }
        public int? RstTime { get; set; } = 0;
        public string RstTimeName { get; set; }
        public bool EmergencyAlarmIndication { get; set; }
        public string EmergencyAlarmIndicationName { get; set; }
        public bool EmergencyAlarmIndication1 { get; set; }
        public string EmergencyAlarmIndication1Name { get; set; }
        public bool EmergencyAlarmAck { get; set; }
        public string EmergencyAlarmAckName { get; set; }
        public bool EmergencyAlarmAck1 { get; set; }
        public string EmergencyAlarmAck1Name { get; set; }
        public bool EmergencyCallIndication { get; set; }
        public string EmergencyCallIndicationName { get; set; }
        public bool EmergencyCallIndication1 { get; set; }
        public string EmergencyCallIndication1Name { get; set; }
        public bool SubaudioRequiredForData { get; set; }
        public string SubaudioRequiredForDataName { get; set; }


        /// <summary>
        /// TXContactNameType and TXContactName are both int? starting at 0, each with its own Name
        /// string, and neither is tied to an entry in TXContactNameList.
        /// </summary>
        public int? TXContactNameType { get; set; } = 0;
        public int? TXContactName { get; set; } = 0;
        public string TXContactNameTypeName { get; set; }
        public string TXContactNameName { get; set; }
        /// <summary>
        /// Like OptionSignalList, this list starts null and has to be assigned before use; its
        /// element type ComBoboxType comes from ZentaRo.Model.VM.
        /// </summary>
        public List<ComBoboxType> TXContactNameList { get; set; }

        public int? EmergencySystem { get; set; } = 0;
        public string EmergencySystemName { get; set; }
        public int? ColorCode { get; set; } = 0;
        public string ColorCodeName { get; set; }
        public int? SlotOperation { get; set; } = 0;
        public string SlotOperationName { get; set; }
        public int? RxGroupList { get; set; } = 0;
        public string RxGroupListName { get; set; }
        public bool Encrypt { get; set; } = false;
        public string EncryptName { get; set; }
        /// <summary>
        /// 加密类
        /// </summary>
        public int? EncryptType { get; set; } = 0;
        public string EncryptTypeName { get; set; }
        /// <summary>
        /// 基本加密8字符（HEX）
        /// </summary>
        public int? EncryptOldType { get; set; } = 0;
        public int? BaiscEncrypt { get; set; } = 12345;
        /// <summary>
        /// 短密钥↓
        /// </summary>
        public string BaiscEncryptStr { get; set; }
        public int? EncryptKey { get; set; } = 0;
        public string EncryptKeyName { get; set; }
        public int? DMR_Mode { get; set; } = 0;
        public string DMR_ModeName { get; set; }
        public bool AdaptiveTDMA { get; set; }
        public string AdaptiveTDMAName { get; set; }
        public bool Ranging { get; set; }
        public string RangingName { get; set; }
        public bool MessageAffirm { get; set; }
        public string MessageAffirmName { get; set; }
        public bool CallAffirm { get; set; }
        public string CallAffirmName { get; set; }
        public int? BusyLock { get; set; } = 0;
        public string BusyLockName { get; set; }
        /// <summary>
        /// 接收数字指令类型
        /// </summary>
        public int? RXSignalingSystem { get; set; } = 0;
        public string RXSignalingSystemName { get; set; }
        /// <summary>
        /// 发射数字指令类型
        /// </summary>
        public int? TXSignalingSystem { get; set; } = 0;
        public string TXSignalingSystemName { get; set; }
        public bool AutoRoam { get; set; }
        public bool APRSReceive { get; set; }
        public string APRSReceiveName { get; set; }
        /// <summary>
        /// Scrambler (int?, null on construction) and IsScrambler (bool, false) are separate
        /// properties; setting one does not change the other.
        /// </summary>
        public int? Scrambler { get; set; }
        public bool IsScrambler { get; set; }

        public bool SameFreTransfer { get; set; }
        public string SameFreTransferName { get; set; }

        /// <summary>
        /// ErrorMessage starts null and IsEdit starts false; nothing in this class sets either one.
        /// </summary>
        public string ErrorMessage { get; set; }
        public bool IsEdit { get; set; }
    }
}
