/*
 * Holds GPS reporting settings; no member has an initializer, so a new instance has GPSSwitch
 * false and every other member null, and readers must handle null.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_GPSSetting
    {
        public bool GPSSwitch { get; set; }
        public int? PTTReportMode { get; set; }
        public int? TXCHType { get; set; }
        public int? AltitudeUnit { get; set; }
        public int? SpeedUnit { get; set; }
        public int? DistanceUnit { get; set; }
        public int? GPSMode { get; set; }
        public int? SpecifyCh { get; set; }
        public int? TXDelayTime { get; set; }
        public int? TxType { get; set; }
        public int? AutoTXInterval { get; set; }
        public string ReplyText { get; set; }
    }

}
