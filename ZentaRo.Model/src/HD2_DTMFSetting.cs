/*
 * Maps global DTMF options onto a 72-byte block with no repeating records. Two values are packed
 * into byte 0 and four into byte 1, followed by five ASCII strings that run from offset 2 to 64.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen)]
    public class HD2_DTMFSetting
    {
        public const int SkipByteLen = 10;
        public const int ByteOverallLen = 72;
        [ByteField(0, 1, 4, 4, EncodingType.UTF8)]
        public int? AutoResetTime { get; set; }
        [ByteField(0, 1, 0, 4, EncodingType.UTF8)]
        public int? CodeDelayTime { get; set; }
        /// <summary>
        /// The four fields in byte 1 use the pairs 6,2; 5,1; 4,1 and 2,2, and none of these ranges
        /// overlaps.
        /// </summary>
        [ByteField(1, 1, 6, 2, EncodingType.UTF8)]
        public int? StunMode { get; set; }
        [ByteField(1, 1, 5, 1, EncodingType.UTF8)]
        public bool ShowAni { get; set; }
        [ByteField(1, 1, 4, 1, EncodingType.UTF8)]
        public bool SideTone { get; set; }
        [ByteField(1, 1, 2, 2, EncodingType.UTF8)]
        public int? PTTIdType { get; set; }
        [ByteField(2, 10, EncodingType.ASCII)]
        public string CallId { get; set; }
        [ByteField(12, 10, EncodingType.ASCII)]
        public string StunId { get; set; }
        [ByteField(22, 10, EncodingType.ASCII)]
        public string ReviveId { get; set; }
        /// <summary>
        /// BOT and EOT take 16 bytes each and end at 64, so bytes 64–71 of ByteOverallLen are bound
        /// to nothing.
        /// </summary>
        [ByteField(32, 16, EncodingType.ASCII)]
        public string BOT { get; set; }
        [ByteField(48, 16, EncodingType.ASCII)]
        public string EOT { get; set; }
    }
}
