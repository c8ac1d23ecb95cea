/*
 * Declares a mutable property bag with no logic, where most settings come as a nullable number or
 * flag beside a string property of the same stem, and nothing here keeps the two in step.
 */
using System.Collections.Generic;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// Every property has a public getter and setter and no initializer, so a new instance starts
    /// with null for each int?, double?, string and List, and with false for each bool.
    /// </summary>
    public class NR40_Channel
    {
        /// <summary>
        /// Index is text while RealChNum, ShowChNum and ChNum are separate nullable ints; none is
        /// derived from another, so each must be set on its own.
        /// </summary>
        public string Index { get; set; }
        public int? RealChNum { get; set; }
        public int? ShowChNum { get; set; }
        public int? ChNum { get; set; }
        public string ChName { get; set; }
        /// <summary>
        /// The double and its Str partner are independent: setting RxFrequency to 400.125 leaves
        /// RxFrequencyStr null until it is assigned, so whoever writes one must write both
        /// consistently.
        /// </summary>
        public double? RxFrequency { get; set; }
        public double? TxFrequency { get; set; }
        public string RxFrequencyStr { get; set; }
        public string TxFrequencyStr { get; set; }
        public int? AdjFrequency { get; set; }
        public string AdjFrequencyName { get; set; }
        public int? ChanelRvd { get; set; }
        public int? TxTimeoutTime { get; set; }
        public string TxTimeoutTimeName { get; set; }
        public int? TOTPreAlertTime { get; set; }
        public string TOTPreAlertTimeName { get; set; }
        public int? TOTRekeyTime { get; set; }
        public string TOTRekeyTimeName { get; set; }
        public int? TOTResetTime { get; set; }
        public string TOTResetTimeName { get; set; }
        public int? ScanList { get; set; }
        public string ScanListName { get; set; }
        public int? ChType { get; set; }
        public string ChTypeName { get; set; }
        public int? Power { get; set; }
        public string PowerName { get; set; }
        public int? BandWidth { get; set; }
        public string BandWidthName { get; set; }
        public int? DecSubToneType { get; set; }
        public string DecSubToneTypeName { get; set; }
        public int? DecSubTone { get; set; }
        public string DecSubToneStr { get; set; }
        public int? EncSubToneType { get; set; }
        public int? EncSubTone { get; set; }
        public string EncSubToneStr { get; set; }
        public int? RadioID { get; set; }
        public string RadioIDName { get; set; }
        public int? OptionSignal { get; set; }
        public string OptionSignalName { get; set; }
        /// <summary>
        /// OptionSignalList starts as null, not empty, so code adding to it must create the list
        /// first; the same holds for TXContactNameList.
        /// </summary>
        public List<string> OptionSignalList { get; set; }

        /// <summary>
        /// From Status onward many settings are plain bool, so unlike the nullable ints they cannot
        /// express an unset state, and a fresh object reports false for each.
        /// </summary>
        public bool Status { get; set; }
        public bool TxProhibit { get; set; }
        public string TxProhibitName { get; set; }
        public bool TalkAround { get; set; }
        public string TalkAroundName { get; set; }
        public bool Reverse { get; set; }
        public string ReverseName { get; set; }
        public bool WorkAlone { get; set; }
        public string WorkAloneName { get; set; }
        public int? PTTID { get; set; }
        public string PTTIDName { get; set; }
        public string DTMFID { get; set; }
        public int? RxSqlMode { get; set; }
        public string RxSqlModeName { get; set; }
        public int? MoniSqlMode { get; set; }
        public string MoniSqlModeName { get; set; }
        public int? ChChangeSqlMode { get; set; }
        public string ChChangeSqlModeName { get; set; }
        public int? SqlLevel { get; set; }
        public string SqlLevelName { get; set; }
        public int? AnaAlarmSys { get; set; }
        public string AnaAlarmSysName { get; set; }
        public int? RstMode { get; set; }
        public string RstModeName { get; set; }
        public int? RstTime { get; set; }
        public string RstTimeName { get; set; }
        public bool EmergencyAlarmIndication { get; set; }
        public string EmergencyAlarmIndicationName { get; set; }
        /// <summary>
        /// Each of the three pairs ending in 1 has the same types as the pair above it, and nothing
        /// here copies values between them.
        /// </summary>
        public bool EmergencyAlarmIndication1 { get; set; }//占空间，为了某台机器类型解析
        public string EmergencyAlarmIndication1Name { get; set; }//占空间，为了某台机器类型解析

        public bool EmergencyAlarmAck { get; set; }
        public string EmergencyAlarmAckName { get; set; }
        public bool EmergencyAlarmAck1 { get; set; }//占空间，为了某台机器类型解析
        public string EmergencyAlarmAck1Name { get; set; }//占空间，为了某台机器类型解析

        public bool EmergencyCallIndication { get; set; }
        public string EmergencyCallIndicationName { get; set; }
        public bool EmergencyCallIndication1 { get; set; }//占空间，为了某台机器类型解析
        public string EmergencyCallIndication1Name { get; set; }//占空间，为了某台机器类型解析

        public bool SubaudioRequiredForData { get; set; }
        public string SubaudioRequiredForDataName { get; set; }


        /// <summary>
        /// TXContactNameList holds ComBoboxType items, and nothing checks that TXContactName
        /// matches one of them.
        /// </summary>
        public int? TXContactName { get; set; }
        public string TXContactNameName { get; set; }
        public List<ComBoboxType> TXContactNameList { get; set; }
        /// <summary>
        /// Being int?, it also accepts null and values other than 1 or 2.
        /// </summary>
        public int? TXContactNameType { get; set; }//联系人类型 1：点对点 2：组呼

        public int? EmergencySystem { get; set; }
        public string EmergencySystemName { get; set; }

        public int? ColorCode { get; set; }
        public string ColorCodeName { get; set; }

        public int? SlotOperation { get; set; }//设备操作
        public string SlotOperationName { get; set; }

        public int? RxGroupList { get; set; }
        public string RxGroupListName { get; set; }

        /// <summary>
        /// Encrypt is a bool while EncryptType, BaiscEncrypt and EncryptKey are nullable ints, and
        /// nothing here clears or checks those ints when Encrypt is false.
        /// </summary>
        public bool Encrypt { get; set; }
        public string EncryptName { get; set; }
        public int? EncryptType { get; set; }
        public string EncryptTypeName { get; set; }
        public int? BaiscEncrypt { get; set; }
        public int? EncryptKey { get; set; }
        public string EncryptKeyName { get; set; }
        public int? DMR_Mode { get; set; }
        public string DMR_ModeName { get; set; }

        public bool AdaptiveTDMA { get; set; }
        public string AdaptiveTDMAName { get; set; }

        public bool Ranging { get; set; }//测距
        public string RangingName { get; set; }//测距
        public bool MessageAffirm { get; set; }//短信确认
        public string MessageAffirmName { get; set; }//短信确认
        public bool CallAffirm { get; set; }
        public string CallAffirmName { get; set; }

        public int? BusyLock { get; set; }
        public string BusyLockName { get; set; }

        public int? RXSignalingSystem { get; set; }
        public string RXSignalingSystemName { get; set; }

        public int? TXSignalingSystem { get; set; }//发送信令系统
        public string TXSignalingSystemName { get; set; }//发送信令系统

        public bool AutoRoam { get; set; }//增强型漫游

        /// <summary>
        /// Nothing in this class sets ErrorMessage or IsEdit, so what they hold depends entirely on
        /// the code that writes them.
        /// </summary>
        public string ErrorMessage { get; set; }
        public bool IsEdit { get; set; }
    }
}
