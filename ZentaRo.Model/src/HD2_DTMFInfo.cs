/*
 * Describes one DTMF sheet as a fixed-size byte record with display-only companions. Properties
 * that carry ByteField map to offsets inside the record. The ...Name strings, Index, IsEdit and
 * ErrorMessage carry no attribute and are bound to no bytes. The model attribute's numbers add up
 * as 82 + 4 × 190 = 842, so ByteOverallLen, MaxCount and the 190-byte record size have to change
 * together.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 82, 190, MaxCount)]
    public class HD2_DTMFInfo
    {
        public HD2_DTMFInfo()
        {
        }
        public const int MaxCount = 4;
        public const int ByteOverallLen = 842;
        /// <summary>
        /// Equals 2 + MaxCount × 2 = 10; nothing in this class feeds it to the model attribute or
        /// derives it from that attribute.
        /// </summary>
        public const int ListIndexBytesLen = 10;
        public bool DTMFSheetStatus { get; set; }
        public string DTMFSheetStatusName { get; set; }
        public int DTMFSheetIndex { get; set; }
        public string Index { get; set; }
        [ByteField(true, 2, 2, MaxCount)]
        public int DTMFNum { get; set; }
        [ByteField(0, 14, EncodingType.ASCII)]
        public string DTMFSheetName { get; set; } = string.Empty;
        /// <summary>
        /// DTMFCodeLength and DTMFSignaling both live in the single byte at offset 14, told apart
        /// only by their 4,4 and 0,4 arguments; GroupCode and IntermediateCode split byte 15 the
        /// same way.
        /// </summary>
        [ByteField(14, 1, 4, 4, EncodingType.UTF8)]
        public int? DTMFCodeLength { get; set; } = 0;
        public string DTMFCodeLengthName { get; set; }
        [ByteField(14, 1, 0, 4, EncodingType.UTF8)]
        public int? DTMFSignaling { get; set; } = 0;
        public string DTMFSignalingName { get; set; }
        [ByteField(15, 1, 4, 4, EncodingType.UTF8)]
        public int? GroupCode { get; set; } = 0;
        public string GroupCodeName { get; set; }
        [ByteField(15, 1, 0, 4, EncodingType.UTF8)]
        public int? IntermediateCode { get; set; } = 0;
        public string IntermediateCodeName { get; set; }
        /// <summary>
        /// Ten 16-byte ASCII slots run back to back, FastCall1 at 16 through FastCall10 at 160, and
        /// they end at 176.
        /// </summary>
        [ByteField(16, 16, EncodingType.ASCII)]
        public string FastCall1 { get; set; } = string.Empty;
        [ByteField(32, 16, EncodingType.ASCII)]
        public string FastCall2 { get; set; } = string.Empty;
        [ByteField(48, 16, EncodingType.ASCII)]
        public string FastCall3 { get; set; } = string.Empty;
        [ByteField(64, 16, EncodingType.ASCII)]
        public string FastCall4 { get; set; } = string.Empty;
        [ByteField(80, 16, EncodingType.ASCII)]
        public string FastCall5 { get; set; } = string.Empty;
        [ByteField(96, 16, EncodingType.ASCII)]
        public string FastCall6 { get; set; } = string.Empty;
        [ByteField(112, 16, EncodingType.ASCII)]
        public string FastCall7 { get; set; } = string.Empty;
        [ByteField(128, 16, EncodingType.ASCII)]
        public string FastCall8 { get; set; } = string.Empty;
        [ByteField(144, 16, EncodingType.ASCII)]
        public string FastCall9 { get; set; } = string.Empty;
        [ByteField(160, 16, EncodingType.ASCII)]
        public string FastCall10 { get; set; } = string.Empty;
        /// <summary>
        /// Both flags share byte 176, the last bound byte, so only 177 of the 190 record bytes are
        /// mapped; both default to true for a new sheet.
        /// </summary>
        [ByteField(176, 1, 1, 1, EncodingType.UTF8)]
        public bool IsEncodingEnable { get; set; } = true;
        public string IsEncodingEnableName { get; set; }
        [ByteField(176, 1, 0, 1, EncodingType.UTF8)]
        public bool IsDecodingEnable { get; set; } = true;
        public string IsDecodingEnableName { get; set; }
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }
    }
}
