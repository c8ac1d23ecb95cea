/*
 * Models one of 32 radio ID entries as a 22-byte record: 66 + 32 × 22 = 770, with 66 = 2 + 32 × 2.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2,66, 22, MaxCount)]
    public class HD2_RadioId
    {
        public const int MaxCount = 32;
        public const int ByteOverallLen = 770;
        public int? SheetIndex { get; set; } = 0;
        public string Index { get; set; }
        [ByteField(true, 2, 2, MaxCount)]
        public int? RadioIdNum { get; set; }
        [ByteField(0, 16, EncodingType.ASCII)]
        public string Alias { get; set; } = string.Empty;
        /// <summary>
        /// The 4-byte ID at 16 ends at 19, which leaves bytes 20–21 unbound; RadioIdStr is its
        /// unbound text twin.
        /// </summary>
        [ByteField(16, 4)]
        public int? RadioId { get; set; }
        public string RadioIdStr { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }
}
