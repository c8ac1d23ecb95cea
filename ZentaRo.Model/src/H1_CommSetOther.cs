/*
 * Holds radio settings for storage areas, auto relay, roaming, frequency limits, scanning, tones,
 * priority areas and fourteen byte values. Frequency ranges appear twice, once as a decimal and
 * once as a string property. Nothing in the class keeps each pair in step, so code that sets one
 * has to set the other. By default both the limits and the scan start and end put VHF at 136 to
 * 174 and UHF at 400 to 480.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_CommSetOther
    {
        public int? Storage_A { get; set; } = 0;
        public int? Area_A { get; set; } = 0;
        public int? Storage_B { get; set; } = 0;
        public int? Area_B { get; set; } = 0;
        public int? AutoRelay_A { get; set; } = 0;
        public int? AutoRelay_B { get; set; } = 0;
        public int? AutoRelay_UHF { get; set; } = 0;
        public int? AutoRelay_VHF { get; set; } = 0;
        /// <summary>
        /// Starts at 30; like the other nullable ints here with an initializer, it is 0 or a set
        /// value on a new object, never null.
        /// </summary>
        public int? DetectionTime { get; set; } = 30;
        public int? RelayReconnectionTimes { get; set; } = 1;
        public int? RelayOutRangeTone { get; set; } = 1;
        public int? HeavyEdgeCount { get; set; } = 2;
        public int? StartConditions { get; set; } = 0;
        public bool TimedRelayDetection { get; set; }
        public int? RoamingTiming { get; set; } = 2;
        public int? EffectiveWaitTime { get; set; } = 0;
        public bool AutoRoaming { get; set; }
        public int? RoamingArea { get; set; } = 0;
        public int? RoamingDisplay { get; set; } = 1;
        /// <summary>
        /// Decimal keeps the trailing zeros of 136.00000m, so its ToString shows five decimal
        /// places, giving "136.00000" under the invariant culture.
        /// </summary>
        public decimal MinVal_VHF { get; set; }=136.00000m;
        public decimal MaxVal_VHF { get; set; } = 174.00000m;
        public decimal MinVal_UHF { get; set; } = 400.00000m;
        public decimal MaxVal_UHF { get; set; } = 480.00000m;
        /// <summary>
        /// These string forms have no initializer and start null rather than matching the decimal
        /// defaults above.
        /// </summary>
        public string MinVal_VHFStr { get; set; }
        public string MaxVal_VHFStr { get; set; }
        public string MinVal_UHFStr { get; set; }
        public string MaxVal_UHFStr { get; set; }
        public int? ScanningMode { get; set; } = 0;
        public decimal S_Frequency_VHF { get; set; } = 136.00000m;
        public decimal E_Frequency_VHF { get; set; } = 174.00000m;
        public decimal S_Frequency_UHF { get; set; } = 400.00000m;
        public decimal E_Frequency_UHF { get; set; } = 480.00000m;
        /// <summary>
        /// Also start null, even though the matching decimals start at 136, 174, 400 and 480.
        /// </summary>
        public string S_Frequency_VHFStr { get; set; }
        public string E_Frequency_VHFStr { get; set; }
        public string S_Frequency_UHFStr { get; set; }
        public string E_Frequency_UHFStr { get; set; }
        public bool CallResetTone { get; set; }
        public int? CallRromptTone { get; set; } = 0;
        public bool IdleChannelBeeping { get; set; }
        public bool AdjustVolumeTone { get; set; }
        public bool PowerOnSound { get; set; }
        public bool OwnCode { get; set; }
        public bool ChannelHolding { get; set; }
        public int? HoldingTime { get; set; } = 0;
        public int? PriorityArea_A { get; set; } = 0;
        public int? PriorityArea_B { get; set; } = 0;
        public int? TimedSilence { get; set; } = 0;
        /// <summary>
        /// Unlike the VHF and UHF pairs, these band decimals have no initializer, so they start at
        /// 0. Their string forms start null.
        /// </summary>
        public decimal ScanFreqBandA_Begin { get; set; }
        public decimal ScanFreqBandA_End { get; set; }
        public decimal ScanFreqBandB_Begin { get; set; }
        public decimal ScanFreqBandB_End { get; set; }
        public string ScanFreqBandA_BeginStr { get; set; }
        public string ScanFreqBandA_EndStr { get; set; }
        public string ScanFreqBandB_BeginStr { get; set; }
        public string ScanFreqBandB_EndStr { get; set; }
        public int? WorkMode { get; set; } = 0;
        /// <summary>
        /// Each value is a byte, 0 to 255, starting at 0. Assigning an int needs an explicit cast,
        /// which wraps in an unchecked context; for example, (byte)260 gives 4.
        /// </summary>
        public byte Radio1 { get; set; }
        public byte Radio2 { get; set; }
        public byte Radio3 { get; set; }
        public byte Radio4 { get; set; }
        public byte Radio5 { get; set; }
        public byte Radio6 { get; set; }
        public byte Radio7 { get; set; }
        public byte Radio8 { get; set; }
        public byte Radio9 { get; set; }
        public byte Radio10 { get; set; }
        public byte Radio11 { get; set; }
        public byte Radio12 { get; set; }
        public byte Radio13 { get; set; }
        public byte Radio14 { get; set; }
    }
}
