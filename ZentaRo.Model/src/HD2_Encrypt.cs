/*
 * Holds one encryption key entry as a 54-byte record in a table of 32, where 66 + 32 × 54 = 1794
 * matches ByteOverallLen. The ...StartIndex constants are successive multiples of 1794 (0, 1794,
 * 3588, 5382, 7176), so five such tables sit end to end, one per key kind named by the constants.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 66, 54, MaxCount)]
    public class HD2_Encrypt
    {
        public const int MaxCount = 32;
        public const int ByteOverallLen = 1794;

        public const int NormalStartIndex = 0;
        public const int EnhancedStartIndex = 1794;
        public const int ARC4StartIndex = 3588;
        public const int AES128StartIndex = 5382;
        public const int AES256StartIndex = 7176;

        [ByteField(0, 16, EncodingType.ASCII)]
        public string EncryptAlias { get; set; } = string.Empty;

        public string Index { get; set; }
        [ByteField(true, 2, 2, MaxCount)]
        public int? EncryptNum { get; set; }
        [ByteField(16, 2)]
        public int? EncryptID { get; set; }
        public string EncryptIDStr { get; set; }
        [ByteField(18, 1)]
        public int? EncryptLength { get; set; }
        /// <summary>
        /// The same 32 bytes at offset 19 are declared twice, as ASCII under the 0 argument and as
        /// HEX under the 1 argument, so the password's text form depends on which of the two is
        /// selected.
        /// </summary>
        [ByteField(19, 32, 0, EncodingType.ASCII)]
        [ByteField(19, 32, 1, EncodingType.HEX)]
        public string EncryptPassword { get; set; }
        public string EncryptPasswordStr { get; set; } = string.Empty;
        /// <summary>
        /// EncryptType at 51 is the last bound byte, which leaves bytes 52–53 of the record unused.
        /// </summary>
        [ByteField(51, 1)]
        public int? EncryptType { get; set; }
        public string EncryptTypeName { get; set; } = string.Empty;
        public bool IsEdit { get; set; } = false;
        public int? EncryptSheetIndex { get; set; } = 0;
        public string ErrorMsg { get; set; } = string.Empty;
    }
}
