/*
 * Holds beacon content and routing settings in three groups: common identity, filters and alerts;
 * digital path entries; and an analog channel list. Path entries come as pairs of a string code
 * and a nullable int SSID with no initializers, so a new instance has them all null. The analog
 * list also has no initializer and stays null until assigned, and each item pairs a nullable
 * frequency with a separate string form.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA2_AprsSimulate
    {
        //common
        public string AprsCommon_CallsignCode { get; set; } = string.Empty;
        /// <summary>
        /// The callsign code starts as an empty string and its SSID at 0, unlike the path codes
        /// below, which start null.
        /// </summary>
        public int? AprsCommon_CallsignSsId { get; set; } = 0;
        public string MySymbol { get; set; }
        public int? AprsCommon_PositionComment { get; set; } = 0;
        public string MessageText { get; set; }
        public int? AprsPower { get; set; } = 0;
        /// <summary>
        /// The nine filter switches are plain bools and start false.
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
        /// <summary>
        /// VoiceAlert and the three VoiceAlert_ values after it are nullable ints starting at 0.
        /// </summary>
        public int? VoiceAlert { get; set; } = 0;

        public int? VoiceAlert_ToneSQL { get; set; } = 0;
        public int? VoiceAlert_DCS { get; set; } = 0;
        public int? VoiceAlert_DCS_I { get; set; } = 0;
        public bool APRSAudio { get; set; }
        //digital
        public int DigitalPath { get; set; }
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
        /// BeaconStatusText and CommentText start as empty strings, not null, so they can be read
        /// without a null check on a new instance.
        /// </summary>
        public string BeaconStatusText { get; set; } = string.Empty;
        public string CommentText { get; set; } = string.Empty;
        /// <summary>
        /// The F1 and F2 entries hold eight code and SSID pairs each, declared in order 1 to 8.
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
        //analog
        public bool AnaPttReportType { get; set; }
        /// <summary>
        /// Null until assigned, since it has no initializer.
        /// </summary>
        public List<HA2_AnaChannelItem> AnaChannelList { get; set; }
      
    }
    /// <summary>
    /// One analog channel; ChannelFreq is nullable and ChannelFreqStr is not derived from it, so
    /// both must be set together.
    /// </summary>
    public class HA2_AnaChannelItem
    {
        public int Index { get; set; } 
        public bool Status { get; set; }
        public decimal? ChannelFreq { get; set; }
        public string ChannelFreqStr { get; set; }
        public int Band { get; set; }
    }
}
