/*
 * Holds RT97 settings: the nullable ints start null, the two bools false, and the two embedded
 * texts null.
 */
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    public class RT97_Setting
    {
        public int? RelayTailDelay { get; set; }
        public bool TransitFunction { get; set; }
        public int? SquelchLevel { get; set; }
        public int? KeyLock { get; set; }
        public bool TailToneEliminate { get; set; }
        public string EmbeddedText_1 { get; set;}
        public string EmbeddedText_2 { get; set;}
    }
}
