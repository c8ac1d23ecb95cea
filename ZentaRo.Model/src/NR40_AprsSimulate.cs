/*
 * Holds a set of APRS values as plain auto-properties with no logic: a report-type flag and
 * message text, nine receive filter switches, a path selector with code/SSID slots, the own
 * callsign and SSID, symbol and comment choices, voice alert settings and two free texts. Only the
 * members from the callsign onward have initializers. The earlier members keep the language
 * defaults, so their strings and nullable ints start as null and their booleans as false.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_AprsSimulate
    {
        public bool AnaPttReportType { get; set; }

        public string MessageText { get; set; }

        /// <summary>
        /// Each filter flag is set on its own; the class keeps no rule linking one flag to another.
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
        /// DigitalPath is a non-nullable int, so it reads 0 until set, whereas every path slot
        /// below can be null.
        /// </summary>
        public int DigitalPath { get; set; }

        /// <summary>
        /// Each slot pairs a code string with a nullable SSID under the same suffix. The P1 to P4
        /// groups hold two slots each and F1 and F2 hold eight each, giving 24 slots in all.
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
        /// The callsign starts as string.Empty and its SSID as 0, so a fresh object carries an
        /// empty but non-null callsign.
        /// </summary>
        public string AprsCommon_CallsignCode { get; set; } = string.Empty;

        public int? AprsCommon_CallsignSsId { get; set; } = 0;

        public int? MySymbol { get; set; } = 0;

        public int? AprsCommon_PositionComment { get; set; } = 0;

        /// <summary>
        /// The four voice alert values are separate nullable ints that all start at 0; the class
        /// does not tie the ToneSQL and DCS values to the VoiceAlert choice.
        /// </summary>
        public int? VoiceAlert { get; set; } = 0;

        public int? VoiceAlert_ToneSQL { get; set; } = 0;

        public int? VoiceAlert_DCS { get; set; } = 0;

        public int? VoiceAlert_DCS_I { get; set; } = 0;

        /// <summary>
        /// Both texts start as string.Empty rather than null, so string calls on a fresh instance
        /// need no null check.
        /// </summary>
        public string BeaconStatusText { get; set; } = string.Empty;

        public string CommentText { get; set; } = string.Empty;
    }
}
