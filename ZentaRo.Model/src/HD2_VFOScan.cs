/*
 * Models one scan record of 0x44 (68) bytes. Several settings are mapped onto bytes 0 to 2, then
 * four 4-byte frequency limits sit at 3, 7, 11 and 15. The string properties beside them carry no
 * ByteField.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// A scan record is ByteOverallLen (0x44) bytes, as its ByteModel gives.
    /// </summary>
    [ByteModel(0x00, ByteOverallLen, 0x00, 0x02, 0x08, 0x14, 0x03)]
    public class HD2_VFOScan
    {
        public const int ByteOverallLen = 0x44;

        [ByteField(true, 0x02, 0x02, 0x03)]
        public int? ScanNum { get; set; }

        public string? Index { get; set; }

        /// <summary>
        /// This field and ScanConditions both give byte 0 and width 1 and differ only in the third
        /// argument (0x04 against 0x00). Byte 1 likewise holds three entries, told apart by the
        /// pairs (4, 4), (2, 1) and (3, 1).
        /// </summary>
        [ByteField(0, 1, 0x04, 0x04, EncodingType.UTF8)]
        public int? SpecifyTransmitChannel { get; set; } = 0;

        public string? SpecifyTransmitChannelName { get; set; }

        [ByteField(0, 1, 0x00, 0x04, EncodingType.UTF8)]
        public int? ScanConditions { get; set; } = 0;

        public string? ScanStayConditionsName { get; set; }

        [ByteField(1, 1, 0x04, 0x04, EncodingType.UTF8)]
        public int? HangTime { get; set; } = 0;

        public string? HangTimeName { get; set; }

        [ByteField(1, 1, 0x02, 0x01, EncodingType.UTF8)]
        public int? ScanStartCondition { get; set; } = 0;

        [ByteField(1, 1, 0x03, 0x01, EncodingType.UTF8)]
        public bool IsTalkback { get; set; } = false;

        public string? IsTalkbackName { get; set; }

        [ByteField(2, 1)] public int? ScanMode { get; set; } = 0;

        /// <summary>
        /// Each limit is four bytes wide, so the last one, UHFFreq_End at 15, ends at byte 18, well
        /// inside the 68-byte record.
        /// </summary>
        [ByteField(3, 4)] public double? VHFFreq_Start { get; set; } = 136;

        public string? VHFFreq_StartStr { get; set; } = "136.00000";

        [ByteField(7, 4)] public double? VHFFreq_End { get; set; } = 480;

        public string? VHFFreq_EndStr { get; set; } = "480.00000";

        [ByteField(11, 4)] public double? UHFFreq_Start { get; set; } = 136;

        public string? UHFFreq_StartStr { get; set; } = "136.00000";

        [ByteField(15, 4)] public double? UHFFreq_End { get; set; } = 480;

        public string? UHFFreq_EndStr { get; set; } = "480.00000";

        public int? ScanSheetIndex { get; set; } = 0;
    }
}
