/*
 * Stores one two-tone system's parameters. Timing and tone values are decimals, so a default such
 * as the 0.5 pre-time keeps its exact decimal digits instead of a binary fraction.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_2ToneSystem
    {
        public string SystemAlias { get; set; } = string.Empty;
        public decimal Pretime { get; set; } = 0.5m;
        public decimal stToneDuration1 { get; set; } = 1.0m;
        public decimal ndToneDuration2 { get; set; } = 3.0m;
        public decimal LongToneDuration { get; set; } = 5.0m;
        public decimal IntervalTime { get; set; }= 1.0m;
        public int? LimitedPatienceTimer { get; set; }  = 0;
        public decimal ATone { get; set; } = 1.0m;
        public decimal BTone { get; set; } = 1.0m;
        public decimal CTone { get; set; } = 1.0m;
        public decimal DTone { get; set; } = 1.0m;
        public bool ClearToTranspond { get; set; }
        /// <summary>
        /// The four decode slots are spread over parallel numbered properties: format, call type
        /// and transpond for slots 1 to 4. Code handling slot n must pick the matching suffix,
        /// since there is no array to index.
        /// </summary>
        public int? Decode1_Format { get; set; }
        public int? Decode2_Format { get; set; }
        public int? Decode3_Format { get; set; }
        public int? Decode4_Format { get; set; }
        public int? Decode1_CallType { get; set; }
        public int? Decode2_CallType { get; set; }
        public int? Decode3_CallType { get; set; }
        public int? Decode4_CallType { get; set; }
        public bool Decode1_Transpond { get; set; }
        public bool Decode2_Transpond { get; set; }
        public bool Decode3_Transpond { get; set; }
        public bool Decode4_Transpond { get; set; }
    }
}
