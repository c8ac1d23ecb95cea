/*
 * Groups feature flags, battery, VOX, audio, backlight, channel, key, alarm and reserved values as
 * plain properties with no behaviour. Flags start false except IsTouchTone and
 * TailEliminationSwitch, which start true.
 */
namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Settings page for the SYVENEX model, holding the defaults a new configuration starts from.
    /// Nullable ints stay null when a field was never set, unless an initializer below gives a
    /// default.
    /// </summary>
    public class SYVENEX_Settings
    {
        public bool IsWx_Scan { get; set; }
        public bool IsTransmissionEndTone { get; set; }
        public bool IsSubTone { get; set; }
        public bool IsDisplayBatteryLevel { get; set; }
        public bool IsBatterLevelReport { get; set; }
        public bool IsLowBatteryReminder { get; set; }
        public int Mode { get; set; }
        public bool CurrentChannel { get; set; }
        public bool IsVoicePrompts { get; set; }
        public bool IsEOTTone { get; set; }
        public bool IsMonitor { get; set; }
        public bool IsFallWater { get; set; }
        public bool IsShock { get; set; }
        public bool IsVox { get; set; }
        public bool IsNR { get; set; }
        public bool IsScan { get; set; }
        public bool IskeyLock { get; set; }
        /// <summary>
        /// A nullable bool, so it has three states and starts null rather than false. A test needs
        /// == true or GetValueOrDefault.
        /// </summary>
        public bool? Is_Record { get; set; }
        public int SaveRecordWay { get; set; }
        public bool RecordingRetentionFirst { get; set; }
        public int BacklightBrightness { get; set; }
        public string Password_ReadFrequency { get; set; } = "00000000";
        public string Password_WriteFrequency { get; set; } = "00000000";
        public bool IsTouchTone { get; set; } = true;
        /// <summary>
        /// SquelchLevel and SingleToneSignal are plain ints starting at 3, so unlike the nullable
        /// settings below they can never be null.
        /// </summary>
        public int SquelchLevel { get; set; } = 3;
        public int SingleToneSignal { get; set; } = 3;
        public int? BatteryMode { get; set; } = 2;
        public int? BatteryDelayTime { get; set; } = 6;
        /// <summary>
        /// Both channel indexes start at 1, not 0.
        /// </summary>
        public int? ChannelAIndex { get; set; } = 1;
        public int? ChannelBIndex { get; set; } = 1;
        public int? MIC { get; set; } = 0;
        public int? SPKMain { get; set; } = 0;
        public int? Threshold_Vox { get; set; } = 0;
        public int? VoxDelayTime { get; set; } = 1;
        public int? Language { get; set; } = 0;
        public int? BacklightTime { get; set; } = 0;
        public int? WxChannel { get; set; } = 1;
        public int? CallToneIndex { get; set; } = 1;
        public int? Volume { get; set; } = 4;
        public int? Custom_Short { get; set; }
        public int? Custom_Long { get; set; }
        public int? AlarmType { get; set; }
        public bool CHLock { get; set; }
        public int? VoiceBroadcastType { get; set; }
        public bool BluetoothRadioCallMatch { get; set; }        
        /// <summary>
        /// Reserved1 to Reserved6 have no initializer and start null. No member of this class reads
        /// or writes them.
        /// </summary>
        public int? Reserved1 { get; set; } 
        public int? Reserved2 { get; set; } 
        public int? Reserved3 { get; set; } 
        public int? Reserved4 { get; set; }        
        public int? Reserved5 { get; set; } 
        public int? Reserved6 { get; set; }        
        /// <summary>
        /// TailElimination starts null while TailEliminationSwitch starts true, so a new object has
        /// the switch on with no value set.
        /// </summary>
        public int? TailElimination { get; set; }
        public bool TailEliminationSwitch { get; set; } = true;
        public bool PowerSwitch { get; set; } 
        /// <summary>
        /// TOT has no initializer, so it reads null on a new object.
        /// </summary>
        public int? TOT { get; set; }
    }
}
