/*
 * Holds analog APRS options: callsign and SSID, symbol, texts, voice alert settings, nine packet
 * filter flags, a digipeater path table and a list of analog channel entries. The path table is a
 * fixed grid of code and SSID pairs, four P groups of two and two F groups of eight. One entry is
 * a string and a nullable int matched only by a shared name suffix. Nothing is computed, so
 * consistency between fields is left to callers.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class H1_AprsSimulate
    {
        public bool AnaPttReportType { get; set; }
        /// <summary>
        /// Starts as an empty string, so reading it never gives null on a new object.
        /// </summary>
        public string AprsCommon_CallsignCode { get; set; } = string.Empty;
        /// <summary>
        /// The SSID is kept apart from the callsign text, and it starts at 0.
        /// </summary>
        public int? AprsCommon_CallsignSsId { get; set; } = 0;
        public int? MySymbol { get; set; } = 0;
        /// <summary>
        /// Unlike BeaconStatusText and CommentText, this has no initializer, so it starts null and
        /// readers need a null check.
        /// </summary>
        public string MessageText { get; set; }
        public int? AprsCommon_PositionComment { get; set; } = 0;
        public int? VoiceAlert { get; set; } = 0;
        public int? VoiceAlert_ToneSQL { get; set; } = 0;
        public int? VoiceAlert_DCS { get; set; } = 0;
        public int? VoiceAlert_DCS_I { get; set; } = 0;
        /// <summary>
        /// All nine filter flags start false on a new object.
        /// </summary>
        public bool AprsFilter_MicE { get; set; }
        public bool AprsFilter_Position { get; set; }
        public bool AprsFilter_Weather { get; set; }
        public bool AprsFilter_Object { get; set; }
        public bool AprsFilter_Item { get; set; }
        public bool AprsFilter_Status { get; set; }
        public bool AprsFilter_NMEA { get; set; }
        public bool AprsFilter_Message { get; set; }
        public bool AprsFilter_Other { get; set; }
        public string BeaconStatusText { get; set; } = string.Empty;
        public string CommentText { get; set; } = string.Empty;
        /// <summary>
        /// A plain int with no initializer, so it starts at 0.
        /// </summary>
        public int DigitalPath { get; set; }
        /// <summary>
        /// Each path code starts null, and each SSID starts null. Pairs line up only by suffix; for
        /// example, DigitalPathCode_P2_1 goes with DigitalPathSsId_P2_1.
        /// </summary>
        public string DigitalPathCode_P1_1 { get; set; }
        public int? DigitalPathSsId_P1_1 { get; set; }
        public string DigitalPathCode_P1_2 { get; set; }
        public int? DigitalPathSsId_P1_2 { get; set; }
        public string DigitalPathCode_P2_1 { get; set; }
        public int? DigitalPathSsId_P2_1 { get; set; }
        public string DigitalPathCode_P2_2 { get; set; }
        public int? DigitalPathSsId_P2_2 { get; set; }
        public string DigitalPathCode_P3_1 { get; set; }
        public int? DigitalPathSsId_P3_1 { get; set; }
        public string DigitalPathCode_P3_2 { get; set; }
        public int? DigitalPathSsId_P3_2 { get; set; }
        public string DigitalPathCode_P4_1 { get; set; }
        public int? DigitalPathSsId_P4_1 { get; set; }
        public string DigitalPathCode_P4_2 { get; set; }
        public int? DigitalPathSsId_P4_2 { get; set; }
        /// <summary>
        /// The F groups run from _1 to _8, four times as many entries as each P group. A loop over
        /// them would need eight name pairs per group.
        /// </summary>
        public string DigitalPathCode_F1_1 { get; set; }
        public int? DigitalPathSsId_F1_1 { get; set; }
        public string DigitalPathCode_F1_2 { get; set; }
        public int? DigitalPathSsId_F1_2 { get; set; }
        public string DigitalPathCode_F1_3 { get; set; }
        public int? DigitalPathSsId_F1_3 { get; set; }
        public string DigitalPathCode_F1_4 { get; set; }
        public int? DigitalPathSsId_F1_4 { get; set; }
        public string DigitalPathCode_F1_5 { get; set; }
        public int? DigitalPathSsId_F1_5 { get; set; }
        public string DigitalPathCode_F1_6 { get; set; }
        public int? DigitalPathSsId_F1_6 { get; set; }
        public string DigitalPathCode_F1_7 { get; set; }
        public int? DigitalPathSsId_F1_7 { get; set; }
        public string DigitalPathCode_F1_8 { get; set; }
        public int? DigitalPathSsId_F1_8 { get; set; }
        public string DigitalPathCode_F2_1 { get; set; }
        public int? DigitalPathSsId_F2_1 { get; set; }
        public string DigitalPathCode_F2_2 { get; set; }
        public int? DigitalPathSsId_F2_2 { get; set; }
        public string DigitalPathCode_F2_3 { get; set; }
        public int? DigitalPathSsId_F2_3 { get; set; }
        public string DigitalPathCode_F2_4 { get; set; }
        public int? DigitalPathSsId_F2_4 { get; set; }
        public string DigitalPathCode_F2_5 { get; set; }
        public int? DigitalPathSsId_F2_5 { get; set; }
        public string DigitalPathCode_F2_6 { get; set; }
        public int? DigitalPathSsId_F2_6 { get; set; }
        public string DigitalPathCode_F2_7 { get; set; }
        public int? DigitalPathSsId_F2_7 { get; set; }
        public string DigitalPathCode_F2_8 { get; set; }
        public int? DigitalPathSsId_F2_8 { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until a list is assigned.
        /// </summary>
        public List<AnaChannelItem> AnaChannelList { get; set; }
    }

    /// <summary>
    /// One analog channel entry, holding the frequency both as a nullable decimal and as a string.
    /// Neither is derived from the other, so code that changes one has to update the other itself.
    /// </summary>
    public class AnaChannelItem
    {
        public decimal? ChannelFreq { get; set; }
        public string? ChannelFreqStr { get; set; }
        /// <summary>
        /// A plain int, so Band starts at 0 and cannot be null.
        /// </summary>
        public int Band { get; set; }
    }
}
