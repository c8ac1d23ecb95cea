/*
 * Holds the settings of one channel row with the same members and defaults as HA1_Channel, but as
 * a separate type, so a change to one does not reach the other. Most values are a coded number
 * paired with a Name string that the class does not keep in step. Initializers set the defaults on
 * construction, and nothing here checks ranges.
 */
using System;
using System.Text.Json.Serialization;

namespace ZentaRo.Model.Spec
{
    public class HA2_Channel
    {
        public string Index { get; set; }

        public int? ChNum { get; set; }
        public string ChNumStr { get; set; }
        public bool ChannelStatus { get; set; }
        public string ChannelSheetName {  get; set; }
        /// <summary>
        /// ChannelSheetIndex is a public field starting at 0, so serializers or binders that read
        /// only properties skip it.
        /// </summary>
        public int? ChannelSheetIndex = 0;
        public int? ChannelMode { get; set; }
        public string ChannelModeName { get; set; }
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
        /// Receive and transmit frequencies start equal at 400; the Str forms start null and are
        /// not computed from them.
        /// </summary>
        public decimal? ReciverFre { get; set; } = 400;
        public string ReciverFreStr { get; set; }
        public decimal? LaunchFre { get; set; } = 400;
        public string LaunchFreStr { get; set; }
        public int? ReceiveSquelchMode { get; set; } = 4;
        public string ReceiveSquelchModeName { get; set; }
        public int? LaunchPermissions { get; set; } = 0;
        public string LaunchPermissionsName { get; set; }
        /// <summary>
        /// LaunchTime starts at 36 and ScrambleFreq at 255; like the other nullable codes, null may
        /// still be assigned.
        /// </summary>
        public int? LaunchTime { get; set; } = 36;
        public string LaunchTimeName { get; set; }
        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public string IsOffline_ReversalEnableName { get; set; }
        public bool IsScrambleEnable { get; set; }
        public string IsScrambleEnableName { get; set; }
        public int? ScrambleFreq { get; set; } = 255;
        public string ScrambleFreqName { get; set; }
        public int? IsCompandingEnable { get; set; } = 0;
        public string IsCompandingEnableName { get; set; }
        public bool IsVoxEnable { get; set; }
        public string IsVoxEnableName { get; set; }
        public int? VoxThreshold { get; set; }
        public int? VoxDelayTime { get; set; }
        public int? Auto_Scan { get; set; } = 0;
        public string Auto_ScanName { get; set; }
        /// <summary>
        /// Scan_System starts at 127 and DTMF_System at 15, while Emer_System starts at 0 and
        /// PTTIdType has no initializer and starts null.
        /// </summary>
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
        /// The value index members are strings starting as "0", while ReciverValue and LaunchValue
        /// are nullable ints starting null.
        /// </summary>
        public string ReciverValueIndex {  get; set; } = "0";
        public int? ReciverValue { get; set; }
        public string LaunchValueIndexName { get; set; }
        public string LaunchValueIndex { get; set; } = "0";
        public int? LaunchValue { get; set; }

        /// <summary>
        /// IsEdit starts false and ErrorMessage null; the class never sets either itself.
        /// </summary>
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }

        public string ReceiveMuteMarkName { get; set; }
        public bool ReceiveMuteMark { get; set; }
    }



}
