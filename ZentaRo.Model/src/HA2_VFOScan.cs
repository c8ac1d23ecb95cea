/*
 * Holds VFO scan settings: stay conditions and hang time with display names, start condition,
 * mode, and VHF and UHF frequency limits.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_VFOScan
    {
        public int? ScanSheetIndex { get; set; } = 0;
        public int? ScanNum { get; set; }
        public string? Index { get; set; }
        public int? SpecifyTransmitChannel { get; set; } = 0;
        public string SpecifyTransmitChannelName { get; set; }
        public int? ScanStayConditions { get; set; } = 0;
        public string ScanStayConditionsName { get; set; }
        public int? HangTime { get; set; } = 0;
        public string HangTimeName { get; set; }
        public bool IsTalkback { get; set; } // 语音提示   
        public string IsTalkbackName { get; set; }
        public int? ScanStartCondition { get; set; } = 0;
        public int? ScanMode { get; set; } = 0;
        /// <summary>
        /// VHFFreq_Start defaults to 136 and its text twin to "136.00000". The decimal and the
        /// string are separate properties, so changing one does not update the other, and the same
        /// holds for the end pair at 480.
        /// </summary>
        public decimal? VHFFreq_Start { get; set; } = 136M;
        public string VHFFreq_StartStr { get; set; } = "136.00000";
        public decimal? VHFFreq_End { get; set; } = 480M;
        public string VHFFreq_EndStr { get; set; } = "480.00000";
        /// <summary>
        /// The UHF limits have no default and start null, unlike the VHF limits.
        /// </summary>
        public decimal? UHFFreq_Start { get; set; }
        public decimal? UHFFreq_End { get; set; }
    }
}
