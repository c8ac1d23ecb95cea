/*
 * Holds one scan sheet's settings as public fields; the nullable ones stay null until assigned.
 */
namespace ZentaRo.Model.Spec
{
    public class RB58_VFOScan
    {
        public int ScanSheetIndex;
        public string ScanSheetName;
        public int? DesignatedTransmissionChannel;
        public int? ScanConditions;
        public int? HangTime;
        public bool IsTalkback;
        public int? StartCondition;
        public int? ScanMode;
        public decimal? FrequencyStart;
        public decimal? FrequencyEnd;
    }
}
