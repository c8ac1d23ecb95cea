namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Nullable settings can be left unset while the non-nullable ones always hold a value;
    /// SquelchLevel, Gain_AGC, Threshold_AGC, BacklightBrightness and Mode read as 0 when not
    /// assigned, except SquelchLevel, which starts at 3.
    /// </summary>
    public class RA88_Settings
    {
        // MIC Gain (0 - Mute  1 - Low  2 - Medium 3 - High 4 - Digital DSP)
        public int? MIC { get; set; } = 1;

        // Squelch level（1-9）
        public int SquelchLevel { get; set; } = 3;

        // Vox Threshold (0 - Off  1 ~ 10 Grade)
        public int? Threshold_Vox { get; set; } = 0;

        // Vox Delay Time (0.5s/1s/1.5s/2s/2.5s/3s) Default 1s
        public int? VoxDelayTime { get; set; } = 1;

        // Language (0 - English 1 - Russian 2 - Ukrainian) Default 0
        public int? Language { get; set; } = 0;

        // Agc Gain Level 
        public int Gain_AGC { get; set; }

        // Agc Threshold Level
        public int Threshold_AGC { get; set; }

        // Backlight Duration (0 Always On，- OFF 1-60 second) Default 0
        public int? BacklightTime { get; set; } = 0;

        // Backlight  (0 - OFF，1 - ON)
        public int BacklightBrightness { get; set; }

        // Battery Save  (0 - OFF，1~ 60 second) Default 6
        public int? BatteryDelayTime { get; set; } = 6;

        // Battery Mode (0 - Save , 1 - ON)
        public int? BatteryMode { get; set; } = 2;

        // Weather Channel (1-10) Default 1
        public int? WxChannel { get; set; } = 1;

        // Alarm Mode (0 - Local，1 - Send_Tone, 2 - Send_Code)  Default 0
        public int? AlarmType { get; set; }

        // Call Tone (0 - Off 1~100 Level) Default 1
        public int? CallToneIndex { get; set; } = 1;

        // Channel (1-16) Default 1
        public int? ChannelIndex { get; set; } = 1;

        // Weather Scan (0 -  OFF，1 - ON)
        public bool IsWx_Scan { get; set; }

        // AGC  (0 -  OFF，1 - ON) Default 0
        public bool IsAGC { get; set; }

        // Vox  (0 -  OFF，1 - ON) Default 0
        public bool IsVox { get; set; }

        // Sub Tone Open  (0 -  OFF，1 - ON) Default 0
        public bool IsSubTone { get; set; }

        // NR  (0 -  OFF，1 - ON) Default 0
        public bool IsNR { get; set; }

        // Scan_ON/OFF  (0 -  OFF，1 - ON) Default 0
        public bool IsScan { get; set; }

        // Keypad Lock (0 - OFF，1 - ON（Key Operation Not Effective)) Default 0
        public bool IskeyLock { get; set; }

        // Display Battery Level (0 - OFF，1 - ON) Default 0
        public bool IsDisplayBatteryLevel { get; set; }

        // Battery Level Report (0 - OFF，1 - ON) Default 0
        public bool IsBatterLevelReport { get; set; }

        // Low Voltage Prompt (0 - OFF，1 - ON) Default 0
        public bool IsLowBatteryReminder { get; set; }

        // keypad Tone (0 - OFF，1 - ON)
        public bool IsTouchTone { get; set; } = true;

        // AUX Audio
        // 0 AUX_AudioOutput（耳机输出） 1 AUX_AudioInput（耳机输入）
        public int Mode { get; set; }

        // Current Channel Hide  (0 - OFF，1 - ON) Default 0
        public bool CurrentChannel { get; set; }

        // Voice Prompts (0 - OFF，1 - ON) Default 0
        public bool IsVoicePrompts { get; set; }

        // Transmission End Tone (0 - OFF，1 - ON) Default 0
        public bool IsTransmissionEndTone { get; set; }

        // Monitor (0 - OFF，1 - ON) Default 0
        public bool IsMonitor { get; set; }

        // Screen Brightness (0 - OFF，1 - ON)
        public bool IsScreenLight { get; set; }

        // Roger Beep (0 - OFF，1 - ON) Default 0
        public bool IsRogerBeep { get; set; }

        // Password_ ReadFrequency
        public string Password_ReadFrequency { get; set; } = "00000000";

        // Password_ WriteFrequency
        public string Password_WriteFrequency { get; set; } = "00000000";

        // Volume level (0-9) Default 4
        public int? Volume { get; set; } = 4;
    }

}
