/*
 * Holds a flat set of device settings: key assignments, locks, audio, Bluetooth, per-band power-on
 * choices, tone slots and passwords. Most numeric settings are nullable ints with preset defaults.
 * Many of them have a string partner for display, and this class does not derive that string from
 * the numeric value.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_Settings
    {
        /// <summary>
        /// A new instance starts at squelch 4 and battery mode 2, so an unfilled record carries
        /// these presets rather than zero.
        /// </summary>
        public int? SquelchLevel { get; set; } = 4;
        public bool IsWx_Scan { get; set; }
        public int? BatteryMode { get; set; } = 2;
        public int? BatteryDelayTime { get; set; } = 0;
        /// <summary>
        /// Key assignments come in long and short pairs for TK, SK1 and SK2. All of them start at 0
        /// except ShortPress_SK2, which starts at 6.
        /// </summary>
        public int? LongPress_TK { get; set; } = 0;
        public int? ShortPress_TK { get; set; } = 0;
        public int? LongPress_SK1 { get; set; } = 0;
        public int? ShortPress_SK1 { get; set; } = 0;
        public int? LongPress_SK2 { get; set; } = 0;
        public int? ShortPress_SK2 { get; set; } = 6;
        public int? PressTime { get; set; } = 0;
        public int? StunMode { get; set; } = 0;
        /// <summary>
        /// TailEliminationSwitch starts true, and the separate int? TailElimination further down is
        /// not tied to it.
        /// </summary>
        public bool TailEliminationSwitch { get; set; } = true;
        public bool IsAGC { get; set; }
        public bool IsRTC { get; set; }
        public bool IsDisplayBatteryLevel { get; set; }
        /// <summary>
        /// These three lock flags are nullable bools that default to false, so null is a third
        /// state that callers must handle, unlike the plain bool IsKeyLock.
        /// </summary>
        public bool? IsChannelKnobLock { get; set; } = false;
        public bool? IsSideKeyLock { get; set; } = false;
        public bool? IsPanelLock { get; set; } = false;
        public bool IsBatterLevelReport { get; set; }
        public int? Language { get; set; } = 0;
        public bool IsLowBatteryReminder { get; set; }
        public bool IsVoicePrompts { get; set; }
        public bool IsTouchTone { get; set; }
        public bool IsTransmissionEndTone { get; set; }
        public bool IsSwitchVFO_Channel { get; set; }
        public string? RadioName { get; set; } = string.Empty;
        public int? RadioAliasIndex { get; set; } = 0;
        public int? RelayTailDelayTime { get; set; } = 0;
        public bool IsScreenLight { get; set; }
        public bool IsProhibitFMReceive { get; set; }
        public int? RogerBeep { get; set; }
        public bool IsNR { get; set; }
        public bool IsVox { get; set; }
        public bool IsGlobalAudioOff { get; set; }
        /// <summary>
        /// Bluetooth state is split across IsBlueTooth, the nullable BlueToothBTMode, and the
        /// non-nullable BTMode with BTInMic and BTInSpk, and these are independent properties.
        /// </summary>
        public bool IsBlueTooth { get; set; }
        public int? BlueToothBTMode { get; set; }
        /// <summary>
        /// MIC, SceneMode and Vox_DelayTime start at 1 rather than 0.
        /// </summary>
        public int? MIC { get; set; } = 1;
        public int? SceneMode { get; set; } = 1;
        public int? ShutDown_Auto { get; set; } = 0;
        public int? MenuExitDelayTime { get; set; } = 0;
        public int? Vox_Threshold { get; set; } = 0;
        public int? Vox_DelayTime { get; set; } = 1;
        public int? BandSelection { get; set; } = 0;
        public int? BandIndex { get; set; } = 0;
        public int? ChannelDisplay { get; set; } = 0;
        /// <summary>
        /// Bands A, B and C each get four settings: power-on, specified zone, specified channel and
        /// channel type. They are declared as three-member groups, and all of them start at 0.
        /// </summary>
        public int? BandA_PowerOn { get; set; } = 0;
        public int? BandB_PowerOn { get; set; } = 0;
        public int? BandC_PowerOn { get; set; } = 0;
        public int? BandA_SpecifyZone { get; set; } = 0;
        public int? BandB_SpecifyZone { get; set; } = 0;
        public int? BandC_SpecifyZone { get; set; } = 0;
        public int? BandA_SpecifyChannel { get; set; } = 0;
        public int? BandB_SpecifyChannel { get; set; } = 0;
        public int? BandC_SpecifyChannel { get; set; } = 0;
        public int? BandA_ChannelType { get; set; } = 0;
        public int? BandB_ChannelType { get; set; } = 0;
        public int? BandC_ChannelType { get; set; } = 0;
        public int? FreStep { get; set; } = 0;
        public int? BacklightBrightness { get; set; } = 0;
        public int? BacklightTime { get; set; } = 0;
        /// <summary>
        /// NOAAChannel and Region start at 1, and SingleTone starts at 2.
        /// </summary>
        public int? NOAAChannel { get; set; } = 1;
        public int? CallTone { get; set; } = 0;
        public int? SpreadSpectrumMode { get; set; } = 0;
        public int? Region { get; set; } = 1;
        public int? SingleTone { get; set; } = 2;
        /// <summary>
        /// The three passwords start as empty strings, not null, so emptiness or length checks work
        /// on a new instance.
        /// </summary>
        public string Pwd_Read { get; set; } = string.Empty;
        public string Pwd_Write { get; set; } = string.Empty;
        public string Pwd_PowerOn { get; set; } = string.Empty;
        public int? ScanList { get; set; } = 0;
        public int? AlarmList { get; set; } = 0;
        public int? DTMFList { get; set; } = 0;
        public bool AviationFreqRx { get; set; }
        public int? FMCHType { get; set; }
        public bool AliasSwitch { get; set; }
        public bool FunClone { get; set; }
        /// <summary>
        /// The six CTC slots all default to 67.0 and the six DPL slots to 23. Each has a CTCnStr or
        /// DPLnStr string partner below, which starts null and is not derived from it.
        /// </summary>
        public decimal? CTC1 { get; set; } = 67.0M;
        public decimal? CTC2 { get; set; } = 67.0M;
        public decimal? CTC3 { get; set; } = 67.0M;
        public decimal? CTC4 { get; set; } = 67.0M;
        public decimal? CTC5 { get; set; } = 67.0M;
        public decimal? CTC6 { get; set; } = 67.0M;
        public int? DPL1 { get; set; } = 23;
        public int? DPL2 { get; set; } = 23;
        public int? DPL3 { get; set; } = 23;
        public int? DPL4 { get; set; } = 23;
        public int? DPL5 { get; set; } = 23;
        public int? DPL6 { get; set; } = 23;
        public int? KeyLockMode { get; set; }
        public int? TailElimination { get; set; }
        public bool IsKeyLock { get; set; }
        /// <summary>
        /// RadioId and RadioIdStr are separate, so setting one leaves the other unchanged.
        /// </summary>
        public int? RadioId { get; set; }
        public string RadioIdStr { get; set; }
        public int? AGCGain { get; set; }
        public int? AGCThreshold { get; set; }
        public int? GroupCallId { get; set; }
        public int? AllCallId { get; set; }
        public int? PTTAliasTxMode { get; set; }
        public int? BatteryDisplayMode { get; set; }
        public decimal? TxFreqCloned { get; set; }
        /// <summary>
        /// These display strings have no initializer, so they are null until assigned.
        /// </summary>
        public string CTC1Str { get; set; }
        public string CTC2Str { get; set; }
        public string CTC3Str { get; set; }
        public string CTC4Str { get; set; }
        public string CTC5Str { get; set; }
        public string CTC6Str { get; set; }
        public string DPL1Str { get; set; }
        public string DPL2Str { get; set; }
        public string DPL3Str { get; set; }
        public string DPL4Str { get; set; }
        public string DPL5Str { get; set; }
        public string DPL6Str { get; set; }
        public int? FMChNum { get; set; }
        public int? TimeZone { get; set; }
        public bool BTInMic { get; set; }
        public bool BTInSpk { get; set; }
        public int BTMode { get; set; }
        public bool ScanLEDSwitch { get; set; }
        public int? UpKey_Long { get; set; }
        public int? DownKey_Long { get; set; }
        public int? AprsTxPower { get; set; }
    }
}
