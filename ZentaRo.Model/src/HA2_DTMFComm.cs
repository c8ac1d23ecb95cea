/*
 * Holds DTMF options shared across sheets; no member has an initializer, so a new instance has
 * null numbers and strings and false switches.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_DTMFComm
    {
        public int? AutoResetTime { get; set; }
        public int? CodeDelayTime { get; set; }
        public int? StunMode { get; set; }
        public bool ShowAni { get; set; }
        public bool SideTone { get; set; }
        public int? PTTIdType { get; set; }

        public string CallId { get; set; }
        public string StunId { get; set; }
        public string ReviveId { get; set; }
        public string BOT { get; set; }
        public string EOT { get; set; }
    }

}
