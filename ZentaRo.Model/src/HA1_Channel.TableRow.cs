/*
 * Holds the settings of one channel row as mutable members, most of them a coded number paired
 * with a string member of the same name plus Name. Defaults come from initializers, so a new row
 * already carries them until a caller or deserializer overwrites them. The class keeps no link
 * between a value and its Name string and checks nothing, so range and consistency rules live
 * wherever rows are filled or read.
 */
using System;
using System.Text.Json.Serialization;

namespace ZentaRo.Model.Spec
{
    public class HA1_Channel
    {
        /// <summary>
        /// Index is a string, while ChNum is a nullable int with ChNumStr beside it; nothing here
        /// converts between them, so each must be set on its own.
        /// </summary>
        public string Index { get; set; }

        public int? ChNum { get; set; }
        public string ChNumStr { get; set; }

        public bool ChannelStatus { get; set; }
        public string ChannelSheetName {  get; set; }
        /// <summary>
        /// ChannelSheetIndex is a public field, not a property, so anything that reads only
        /// properties, such as System.Text.Json with default options, does not see it; it starts at
        /// 0.
        /// </summary>
        public int? ChannelSheetIndex = 0;
        public int? ChannelMode { get; set; }
        public string ChannelModeName { get; set; }
        /// <summary>
        /// Nullable with a default of 3: a new row reads 3, but null can still be assigned, so code
        /// reading it must handle null; the same holds for the other nullable codes with defaults.
        /// </summary>
        public int? BandWidth { get; set; } = 3;
        public string BandWidthName { get; set; }
        public bool BandWidthFixed { get; set; }
        public string BandWidthFixedName { get; set; }
        public int? ChannelPower { get; set; } = 2;
        public string ChannelPowerName { get; set; }
        public bool PowerFixed { get; set; }
        public string PowerFixedName { get; set; }
        public int? TailElimination { get; set; } = 0;
        public string TailEliminationName { get; set; }
        public bool GMRSFreFixed { get; set; }
        /// <summary>
        /// Receive and transmit frequencies both start at 400, so a new row has equal values; the
        /// Str companions start null and are not derived from them.
        /// </summary>
        public decimal? ReciverFre { get; set; } = 400;
        public string ReciverFreStr { get; set; }
        public decimal? LaunchFre { get; set; } = 400;
        public string LaunchFreStr { get; set; }
        public int? ReceiveSquelchMode { get; set; } = 4;
        public string ReceiveSquelchModeName { get; set; }
        public int? LaunchPermissions { get; set; } = 0;
        public string LaunchPermissionsName { get; set; }
        public int? LaunchTime { get; set; } = 36;
        public string LaunchTimeName { get; set; }
        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public string IsOffline_ReversalEnableName { get; set; }
        public bool IsScrambleEnable { get; set; }
        public string IsScrambleEnableName { get; set; }
        public int? ScrambleFreq { get; set; } = 255;
        public string ScrambleFreqName { get; set; }
        public int? IsCompandingEnable { get; set; } = 0;
        public bool ReceiveMuteMark { get; set; }
        public string ReceiveMuteMarkName {  get; set; }
        public string IsCompandingEnableName { get; set; }
        public bool IsVoxEnable { get; set; }
        public string IsVoxEnableName { get; set; }
        public int? VoxThreshold { get; set; }
        public int? VoxDelayTime { get; set; }
        public int? Auto_Scan { get; set; } = 0;
        public string Auto_ScanName { get; set; }
        public int? Scan_System { get; set; } = 127;
        public string Scan_SystemName { get; set; }
        public int? Emer_System { get; set; } = 0;
        public string Emer_SystemName { get; set; }
        public int? PTTIdType { get; set; }
        public string PTTIdTypeName { get; set; }
        public int? DTMF_System { get; set; } = 15;
        public string DTMF_SystemName { get; set; }

        public int? ReciverTypeCode { get; set; } = 0;
        public string ReciverTypeCodeName { get; set; }
        public int? ReciverValueType { get; set; }
        public string ReciverValueTypeName { get; set; }
        public string ReciverHighValue { get; set; }
        public string ReciverLowValue { get; set; }
        public int? SquelchLevel { get; set; } = 4 ;
        public string SquelchLevelName { get; set; }
        public int? LaunchTypeCode { get; set; } = 0;
        public string LaunchTypeCodeName { get; set; }
        public int? LaunchValueType { get; set; }
        public string LaunchValueTypeName { get; set; }
        public string LaunchHighValue { get; set; }
        public string LaunchLowValue { get; set; }
        public string ReciverValueIndexName { get; set; }
        /// <summary>
        /// Unlike the numeric codes, the value index members are strings that start as "0", while
        /// ReciverValue and LaunchValue start null.
        /// </summary>
        public string ReciverValueIndex {  get; set; } = "0";
        public int? ReciverValue { get; set; }
        public string LaunchValueIndexName { get; set; }
        public string LaunchValueIndex { get; set; } = "0";
        public int? LaunchValue { get; set; }

        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }


    }



}
