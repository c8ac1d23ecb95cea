/*
 * Models one of 50 stored quick-text messages, each a 128-byte ASCII record; 102 + 50 × 128 =
 * 6502, with 102 = 2 + 50 × 2.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 102, 128, MaxCount)]
    public class HD2_QuickText
    {
        public const int MaxCount = 50;
        public const int ByteOverallLen = 6502;
        public int? QuickTextIndex { get; set; } = 0;
        public string Index { get; set; }
        [ByteField(true, 2, 2, MaxCount)]
        public int? QuickTextNum { get; set; }
        /// <summary>
        /// The text fills the whole 128-byte record and leaves no spare bytes after it.
        /// </summary>
        [ByteField(0, 128, EncodingType.ASCII)]
        public string QuickText { get; set; } = string.Empty;
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
