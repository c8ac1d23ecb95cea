using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// RA89 2-tone and 5-tone data ("RA89_ToneData" in the MV table): the per-channel lists are
    /// indexed by channel (Tone2/Tone5 pages pad them to their channel counts), the rest are the
    /// settings of the two systems.
    /// </summary>
    public class RA89_Tone
    {
        // 2-tone encode channels
        public List<int> Tone2EncodeA { get; set; } = new();
        /// <summary>
        /// The same index in Tone2EncodeA, Tone2EncodeB, Tone2EncodeName, Tone2EncodeNameLength and
        /// Tone2Enable is one 2-tone channel. Nothing in this class keeps their counts equal, so a
        /// row is only complete while all five lists cover that index.
        /// </summary>
        public List<int> Tone2EncodeB { get; set; } = new();
        public List<string> Tone2EncodeName { get; set; } = new();
        /// <summary>
        /// This is stored apart from Tone2EncodeName. Nothing here updates it when the name
        /// changes.
        /// </summary>
        public List<int> Tone2EncodeNameLength { get; set; } = new();
        public List<bool> Tone2Enable { get; set; } = new();

        // 2-tone decode settings
        public int Tone2RxA { get; set; }
        public int Tone2RxB { get; set; }
        public int Tone2RxC { get; set; }
        public int Tone2RxD { get; set; }
        public int Tone2DecodeFormat { get; set; }
        public int Tone2FirstTime { get; set; }
        public int Tone2SecondTime { get; set; }
        public int Tone2LongTime { get; set; }
        public int Tone2IntervalTime { get; set; }
        public int Tone2AutoResetTime { get; set; }
        public bool Tone2SideToneEnable { get; set; }

        // 5-tone encode channels
        public List<string> Tone5TargetId { get; set; } = new();
        /// <summary>
        /// The Tone5 encode lists are parallel in the same way: one index across all eight is one
        /// 5-tone channel.
        /// </summary>
        public List<int> Tone5TargetIdLength { get; set; } = new();
        public List<string> Tone5Data { get; set; } = new();
        public List<int> Tone5DataLength { get; set; } = new();
        public List<int> Tone5DataType { get; set; } = new();
        public List<string> Tone5Name { get; set; } = new();
        public List<int> Tone5NameLength { get; set; } = new();
        public List<bool> Tone5Enable { get; set; } = new();

        // 5-tone decode channels
        public List<bool> Tone5RxEnable { get; set; } = new();
        /// <summary>
        /// The decode lists are parallel to each other only, not to the encode lists.
        /// </summary>
        public List<int> Tone5RxFunction { get; set; } = new();
        public List<int> Tone5RxDecodeResponse { get; set; } = new();
        public List<string> Tone5RxId { get; set; } = new();
        public List<int> Tone5RxIdLength { get; set; } = new();
        public List<string> Tone5RxName { get; set; } = new();
        public List<int> Tone5RxNameLength { get; set; } = new();

        // 5-tone settings
        public string Tone5OwnId { get; set; } = string.Empty;
        /// <summary>
        /// The string settings start empty rather than null, and every list starts empty.
        /// </summary>
        public string Tone5PttIdBegin { get; set; } = string.Empty;
        public string Tone5PttIdEnd { get; set; } = string.Empty;
        public int Tone5PttIdType { get; set; }
        public int Tone5ToneLength { get; set; }
        public int Tone5Standard { get; set; }
        public int Tone5GroupCall { get; set; }
        public int Tone5RepeatTone { get; set; }
        public int Tone5Separator { get; set; }
        public int Tone5FirstDigitTime { get; set; }
        public int Tone5AutoResetTime { get; set; }
        public bool Tone5SideToneEnable { get; set; }
    }
}
