/*
 * Holds one two-tone signalling setup as plain properties with no behaviour. Timing values are
 * decimals, and there are four tone values and four numbered decode slots. Each slot is spread
 * across a format, a call type and a transpond flag that share the same digit in their names.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_2ToneSystem
    {
        public string SystemAlias { get; set; } = string.Empty;
        /// <summary>
        /// Timing values use decimal literals, so 0.5 is stored exactly rather than as a binary
        /// fraction, and it round-trips without drift.
        /// </summary>
        public decimal Pretime { get; set; } = 0.5m;
        public decimal stToneDuration1 { get; set; } = 1.0m;
        public decimal ndToneDuration2 { get; set; } = 3.0m;
        public decimal LongToneDuration { get; set; } = 5.0m;
        public decimal IntervalTime { get; set; } = 1.0m;
        /// <summary>
        /// Unlike the decode fields below, this nullable int is given 0 at construction, so a new
        /// object reads 0 here, not null.
        /// </summary>
        public int? LimitedPatienceTimer { get; set; } = 0;
        public decimal ATone { get; set; } = 1.0m;
        public decimal BTone { get; set; } = 1.0m;public decimal CTone { get; set; } = 1.0m;
        public decimal DTone { get; set; } = 1.0m;
        public bool ClearToTranspond { get; set; }
        /// <summary>
        /// The decode slots have no initializer, so each format and call type starts null, not 0,
        /// and each transpond flag starts false. For example, slot 3 is Decode3_Format,
        /// Decode3_CallType and Decode3_Transpond read together.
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
