/*
 * Models one NR40 channel for editing and display, without behaviour of its own. Most settings
 * come as a nullable int or bool plus a String partner ending in Name or Str for on-screen text,
 * and the pairs stay in step only through whatever code sets them. Defaults make a new channel
 * usable at once: status on, receive and transmit at 440.0 with matching "440.00000" strings,
 * power 2 and type 1. ErrorMessage and IsEdit carry editing state beside the channel data.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    public class NR40_Channel
    {
        public String Index { get; set; }
        
        /// <summary>
        /// Three channel-number members coexist: RealChNum and ChNum as nullable ints and ShowChNum
        /// as a string. Nothing here derives one from another.
        /// </summary>
        public int? RealChNum { get; set; }
        
        /// <summary>
        /// 带模式，1101等显示
        /// </summary>
        public String ShowChNum { get; set; }
        
        public int? ChNum { get; set; }

        /// <summary>
        /// 为了前端显示的数据
        /// </summary>
        public String ChNumStr { get; set; }

        /// <summary>
        /// 信道名称
        /// </summary>
        public String ChName { get; set; }

        public int? ChanelRvd { get; set; }

        /// <summary>
        /// These TOT name strings pair with the TxTimeoutTime, TOTPreAlertTime, TOTRekeyTime and
        /// TOTResetTime ints near the end of the class, so both sides must be updated together.
        /// </summary>
        public String TxTimeoutTimeName { get; set; }

        public String TOTPreAlertTimeName { get; set; }

        public String TOTRekeyTimeName { get; set; }

        public String TOTResetTimeName { get; set; }

        /// <summary>
        /// ScanList, RxGroupList, EncryptKey and similar selections default to 0 rather than null,
        /// so a new channel already points at selection 0.
        /// </summary>
        public int? ScanList { get; set; }= 0;

        public String ScanListName { get; set; }

        public int? ChType { get; set; } = 1;

        public String ChTypeName { get; set; }

        public int? Power { get; set; } = 2;

        public String PowerName { get; set; }

        public int ? BandWidth { get; set; } = 0;

        public String BandWidthName { get; set; }

        /// <summary>
        /// Decode and encode sub-tones each have a type and a value. Only the decode side has a
        /// type-name string, while both sides have a value string.
        /// </summary>
        public int? DecSubToneType { get; set; } = 0;

        public String DecSubToneTypeName { get; set; }

        public int? DecSubTone { get; set; } = 0;

        public String DecSubToneStr { get; set; }

        public int? EncSubToneType { get; set; } = 0;

        public int? EncSubTone { get; set; } = 0;

        public String EncSubToneStr { get; set; }

        public int? RadioID { get; set; } = 0;

        public String RadioIDName { get; set; }

        public int? OptionSignal { get; set; } = 0;

        public String OptionSignalName { get; set; }
        
        /// <summary>
        /// OptionSignalList and TXContactNameList start null, so callers must create them before
        /// adding items.
        /// </summary>
        public List<String> OptionSignalList { get; set; }

        /// <summary>
        /// Status is the only Boolean here with a true default; every other Boolean starts false.
        /// </summary>
        public Boolean Status { get; set; } = true;

        public Boolean TxProhibit { get; set; }

        public String TxProhibitName { get; set; }

        /// <summary>
        /// 需要计算
        /// </summary>
        public Boolean TalkAround { get; set; }

        public String TalkAroundName { get; set; }
        
        public Boolean Reverse { get; set; }

        public String ReverseName { get; set; }

        /// <summary>
        /// IsOffline_ReversalEnable is a nullable int flag defaulting to 0, unlike the Boolean
        /// Reverse beside it.
        /// </summary>
        public int? IsOffline_ReversalEnable { get; set; } = 0;

        public String IsOffline_ReversalEnableName { get; set; }

        public Boolean WorkAlone { get; set; }

        public String WorkAloneName { get; set; }

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public int? PTTID { get; set; } = 0;

        public String PTTIDName { get; set; }

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public String DTMFID { get; set; } = "001";

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public int? RxSqlMode { get; set; } = 0;

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public String RxSqlModeName { get; set; }

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public int? MoniSqlMode { get; set; } = 0;
        
        /// <summary>
        /// AnalogSelect
        /// </summary>
        public String MoniSqlModeName { get; set; }

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public int? ChChangeSqlMode { get; set; } = 0;
        
        /// <summary>
        /// AnalogSelect
        /// </summary>
        public String ChChangeSqlModeName { get; set; }
       
        
        public int? SqlLevel { get; set; } = 0;
        
        public String SqlLevelName { get; set; }

        /// <summary>
        /// AnalogSelect
        /// </summary>
        public int? AnaAlarmSys { get; set; } = 0;

        public String AnaAlarmSysName { get; set; }
        
        public int? RstMode { get; set; } = 0;

        public String RstModeName { get; set; }

        public int? RstTime { get; set; } = 0;

        public String RstTimeName { get; set; }

        /// <summary>
        /// Emergency alarm indication, alarm ack and call indication each have a second copy with
        /// the suffix 1 and its own Name string. Each copy is a separate property, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public Boolean EmergencyAlarmIndication { get; set; }

        public String EmergencyAlarmIndicationName { get; set; }

        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public Boolean EmergencyAlarmIndication1 { get; set; }

        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public String EmergencyAlarmIndication1Name { get; set; }

        public Boolean EmergencyAlarmAck { get; set; }

        public String EmergencyAlarmAckName { get; set; }
        
        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public Boolean EmergencyAlarmAck1 { get; set; }

        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public String EmergencyAlarmAck1Name { get; set; }
        
        public Boolean EmergencyCallIndication { get; set; }

        public String EmergencyCallIndicationName { get; set; }

        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public Boolean EmergencyCallIndication1 { get; set; }

        /// <summary>
        /// 新增，与现有的一样，使用1存储
        /// </summary>
        public String EmergencyCallIndication1Name { get; set; }
        
        public Boolean SubaudioRequiredForData { get; set; }

        /// <summary>
        /// 为了显示
        /// </summary>
        public String SubaudioRequiredForDataName { get; set; }

        /// <summary>
        /// TXContactName is a nullable int despite its name. Its text goes in TXContactNameName,
        /// and TXContactNameType is a separate int alongside it.
        /// </summary>
        public int? TXContactName { get; set; } = 0;

        /// <summary>
        /// 为了显示
        /// </summary>
        public String TXContactNameName { get; set; }

        /// <summary>
        /// private calls or all calls types
        /// </summary>
        public List<ComBoboxType> TXContactNameList { get; set; }

        public int? TXContactNameType { get; set; } = 0;

        public int? EmergencySystem { get; set; } = 0;

        /// <summary>
        /// 为了显示
        /// </summary>
        public String EmergencySystemName { get; set; }

        public int? ColorCode { get; set; } = 0;
        
        public String ColorCodeName { get; set; }

        public int? SlotOperation { get; set; } = 0;

        public String SlotOperationName { get; set; }

        public int? RxGroupList { get; set; } = 0;

        public String RxGroupListName { get; set; }

        public Boolean Encrypt { get; set; }

        public String EncryptName { get; set; }
        
        
        /// <summary>
        /// EncryptOldType has no default and stays null until set, while EncryptType starts at 0.
        /// </summary>
        public int? EncryptOldType { get; set; }

        public int? EncryptType { get; set; } = 0;

        public String EncryptTypeName { get; set; }

        /// <summary>
        /// BaiscEncrypt defaults to 12345 while BaiscEncryptStr is left null, so the string does
        /// not reflect the number until it is filled.
        /// </summary>
        public int? BaiscEncrypt { get; set; } = 12345;

        public String BaiscEncryptStr { get; set; }

       

        public int? EncryptKey { get; set; } = 0;

        public String EncryptKeyName { get; set; }
        
        public int? DMR_Mode { get; set; } = 0;

        public String DMR_ModeName { get; set; }

        public Boolean AdaptiveTDMA { get; set; }

        public String  AdaptiveTDMAName { get; set; }

        public Boolean Ranging { get; set; }

        public String RangingName { get; set; }

        public Boolean MessageAffirm { get; set; }

        public String MessageAffirmName { get; set; }

        public Boolean CallAffirm { get; set; }

        public String CallAffirmName { get; set; }

        /// <summary>
        /// BusyLock is a nullable int here, not a Boolean as in the NR30S channel.
        /// </summary>
        public int? BusyLock { get; set; } = 0;

        public String BusyLockName { get; set; }
        
        /// <summary>
        /// RX and TX signalling systems are chosen separately, each defaulting to 0.
        /// </summary>
        public int? RXSignalingSystem { get; set; } = 0;

        public String RXSignalingSystemName { get; set; }
        
        public int? TXSignalingSystem { get; set; } = 0;

        public String TXSignalingSystemName { get; set; }
        
        
        /// <summary>
        /// Scrambler is an int selection and IsScrambler a separate Boolean, each with its own
        /// display string.
        /// </summary>
        public int? Scrambler { get; set; }=0;

        public String ScramblerName { get; set; }
        
        public Boolean AutoRoam { get; set; }

        public string ErrorMessage { get; set; }

        public Boolean IsEdit { get; set; }
        
       
        public Boolean IsScrambler { get; set; }
        
        
        public String IsScramblerName { get; set; }
        

        /// <summary>
        /// AdjFrequency defaults to 0 and AdjFrequencyName to "0", so the pair agrees on a new
        /// instance.
        /// </summary>
        public String AdjFrequencyName { get; set; } = "0";

        public int? AdjFrequency { get; set; } = 0;

        /// <summary>
        /// Frequency strings use five decimals, e.g. 440.0 becomes "440.00000". Any code that
        /// changes RxFrequency or TxFrequency must rewrite the matching string too, since nothing
        /// here links them.
        /// </summary>
        public String RxFrequencyStr { get; set; } = "440.00000";
        
        public double? RxFrequency { get; set; } = 440.0;

        public String TxFrequencyStr { get; set; } = "440.00000";

        public double? TxFrequency { get; set; } = 440.0;

        /// <summary>
        /// 为了重写界面，新增
        /// </summary>
        public int? TxTimeoutTime { get; set; }= 0;

        
        
        /// <summary>
        /// 为了重写界面，新增
        /// </summary>
        public int? TOTPreAlertTime { get; set; } = 3;

        /// <summary>
        /// 为了重写界面，新增
        /// </summary>
        public int? TOTRekeyTime { get; set; } = 15;
        
        /// <summary>
        /// 为了重写界面，新增
        /// </summary>
        public int? TOTResetTime { get; set; } = 10;
        
    }
}
