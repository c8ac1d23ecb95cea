using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// General radio settings held as plain properties with no byte mapping attributes, unlike the
    /// channel model. Nullable numeric settings carry defaults, so a new instance already has
    /// values before anything is loaded into it.
    /// </summary>
    public class C3_Settings
    {
        #region KZF550
        /// <summary>
        /// 1 Wx Scan
        /// </summary>
        public bool IsWx_Scan { get; set; }

        /// <summary>
        /// 自动增益控制
        /// </summary>
        public bool IsAGC { get; set; }

        /// <summary>
        /// RTC
        /// </summary>
        public bool IsRTC { get; set; }

        /// <summary>
        /// 3 显示电池电量值(Display the battery level value)
        /// </summary>
        public bool IsDisplayBatteryLevel { get; set; }

        /// <summary>
        /// 4 电池电量报告(BATTERY PERCENTAGE REPORTS)
        /// </summary>
        public bool IsBatterLevelReport { get; set; }

        /// <summary>
        /// 5 低电池电量提醒(LOW BATTERY REMINDER)
        /// </summary>
        public bool IsLowBatteryReminder { get; set; }

        /// <summary>
        /// 6 FM增强模式
        /// </summary>
        public bool IsNR { get; set; }

        /// <summary>
        /// 7 Stun模式
        /// </summary>
        public int StunMode { get; set; }

        /// <summary>
        /// 语音提示(Voice prompts)
        /// </summary>
        public bool IsVoicePrompts { get; set; }

        /// <summary>
        /// 8 Touch Tone
        /// </summary>
        public bool IsTouchTone { get; set; }

        /// <summary>
        /// 9 Transmission Tone
        /// </summary>
        public bool IsTransmissionTone { get; set; }

        /// <summary>
        /// 10 Switch VFO/Channel
        /// </summary>
        public bool IsSwitchVFO_Channel { get; set; }

        /// <summary>
        /// 11 Screen Light
        /// </summary>
        public bool IsScreenLight { get; set; }

        /// <summary>
        /// 12 Roger Beep
        /// </summary>
        public bool IsRogerBeep { get; set; }

        /// <summary>
        /// 13 Key Lock
        /// </summary>
        public bool IsKeyLock { get; set; }

        /// <summary>
        /// 14 语言设置 
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// 音频mic的设置
        /// </summary> 
        public int? MIC { get; set; } = 3;

        /// <summary>
        /// 音频增益的设置
        /// </summary>
        public int? AGCSpk { get; set; } = 2;

        /// <summary>
        /// 音频门限值
        /// </summary>
        public int? AGCThreshold { get; set; } = 2;

        /// <summary>
        /// 15 VOX(抑制话机啸)
        /// </summary>
        public bool IsVox { get; set; }

        /// <summary>
        /// Flags with no default stay false until set.
        /// </summary>
        public bool IsAutoLock { get; set; }

        public bool IsBlueTooth { get; set; }

        public bool IsGlobalAudioOff { get; set; }

        /// <summary>
        /// The three clone flags are independent switches. Nothing in this class ties one to
        /// another.
        /// </summary>
        public bool CHClone { get; set; }

        public bool SettingClone { get; set; }

        public bool FunClone { get; set; }

        /// <summary>
        /// 场景模式
        /// </summary>
        public int? SceneMode { get; set; } = 1;

        /// <summary>
        /// Tail Elimination (CTC/DCS) SWITCH UHF.
        /// </summary>
        public bool TailEliminationSwitch { get; set; }

        /// <summary>
        /// Auto Shut Down
        /// </summary> 
        public int? ShutDown_Auto { get; set; } = 0;

        /// <summary>
        /// 菜单退出延时设置(Menu exit delay setting/men)
        /// </summary> 
        public int? MenuExitDelayTime { get; set; } = 0;

        /// <summary>
        /// Alone Work Time (mins)
        /// </summary>
        public int? AloneWorkTime { get; set; } = 0;

        /// <summary>
        /// 头戴式耳机键盘锁 EN/DIS(headset keypad lock)
        /// </summary>
        public bool IsHeadsetKeyboardLock { get; set; }

        /// <summary>
        /// 18 Vox Threshold
        /// </summary> 
        public int? Vox_Threshold { get; set; } = 0;

        /// <summary>
        /// 19 Vox DelayTime
        /// </summary> 
        public int? Vox_DelayTime { get; set; } = 1;

        /// <summary>
        /// band Selection
        /// </summary> 
        public int? BandSelection { get; set; } = 0;

        /// <summary>
        /// band Index
        /// </summary> 
        public int? BandIndex { get; set; } = 0;

        /// <summary>
        /// Channel Display
        /// </summary> 
        public int? ChannelDisplay { get; set; } = 0;

        /// <summary>
        /// A段band
        /// </summary> 
        public int? BandA_PowerOn { get; set; } = 0;

        /// <summary>
        /// B段band
        /// </summary> 
        public int? BandB_PowerOn { get; set; } = 0;

        /// <summary>
        /// C段band
        /// </summary> 
        public int? BandC_PowerOn { get; set; } = 0;

        /// <summary>
        /// A段指定区域
        /// </summary> 
        public int? BandA_SpecifyZone { get; set; } = 0;

        /// <summary>
        /// B段指定区域
        /// </summary> 
        public int? BandB_SpecifyZone { get; set; } = 0;

        /// <summary>
        /// C段指定区域
        /// </summary> 
        public int? BandC_SpecifyZone { get; set; } = 0;

        /// <summary>
        /// A段指定通道
        /// </summary> 
        public int? BandA_SpecifyChannel { get; set; } = 0;

        /// <summary>
        /// B段指定通道
        /// </summary> 
        public int? BandB_SpecifyChannel { get; set; } = 0;

        /// <summary>
        /// C段指定通道
        /// </summary> 
        public int? BandC_SpecifyChannel { get; set; } = 0;

        /// <summary>
        /// A段通道类型
        /// </summary> 
        public int? BandA_ChannelType { get; set; } = 0;

        /// <summary>
        /// B段通道类型
        /// </summary> 
        public int? BandB_ChannelType { get; set; } = 0;

        /// <summary>
        /// C段通道类型
        /// </summary> 
        public int? BandC_ChannelType { get; set; } = 0;

        /// <summary>
        /// 步值(step frequency)FreStep
        /// </summary> 
        public int? FreStep { get; set; } = 5000;

        /// <summary>
        /// 20 背光亮度(Backlight brightness)Backlight
        /// </summary>
        public int? BacklightBrightness { get; set; } = 0;

        /// <summary>
        /// 21 背光常亮(Always bright)
        /// </summary>
        public int? BacklightTime { get; set; } = 0;

        /// <summary>
        /// Starts at 1 while most other index-like settings start at 0. Keep that in mind if the
        /// value is treated as an index.
        /// </summary>
        public int? WxChannel { get; set; } = 1;

        /// <summary>
        /// 22 来电显示(Caller ID)CallTone
        /// </summary>
        public int? CallTone { get; set; } = 0;

        /// <summary>
        /// 23 静噪级别(Squelch level)Squelch
        /// </summary>
        public int? SquelchLevel { get; set; } = 4;

        /// <summary>
        /// 24 BATTERY SAVER
        /// </summary>
        public int? BatteryMode { get; set; } = 2;

        /// <summary>
        /// 25 电池警告计时(Battery warning timing)
        /// </summary>
        public int? BatteryDelayTime { get; set; } = 0;

        /// <summary>
        /// 26 tk1   emergency时间
        /// </summary>
        public int? Tk1 { get; set; } = 6;

        /// <summary>
        /// 27 长按short key1配置
        /// </summary>
        public int? LongPress_Sk1 { get; set; } = 0;

        /// <summary>
        /// 28 长按short key2配置
        /// </summary>
        public int? ShortPress_Sk1 { get; set; } = 0;

        /// <summary>
        /// 29 长按side key1配置
        /// </summary>
        public int? LongPress_Sk2 { get; set; } = 0;

        /// <summary>
        /// 30 长按side key2配置
        /// </summary>
        public int? ShortPress_Sk2 { get; set; } = 0;

        // pf1/pf2长按键设置
        public int? Short_SK3 { get; set; }

        /// <summary>
        /// With no initializer, these key settings start as null, unlike the Sk1 and Sk2 entries,
        /// which default to 0. Code that reads them must handle null.
        /// </summary>
        public int? Long_SK3 { get; set; }

        public int? Short_SK4 { get; set; }

        public int? Long_SK4 { get; set; }

        /// <summary>
        /// 31 longpress time
        /// </summary> 
        public decimal? PressTime { get; set; } = 0.5M;

        /// <summary>
        /// 32 RelayTailDelayTime继电器拖尾延迟时间
        /// </summary>
        public int? RelayTailDelayTime { get; set; } = 0;

        /// <summary>
        /// 33 uhf CTC/DCS(TailElimination)尾音
        /// </summary>
        public int? TailElimination { get; set; } = 0;

        // 群呼开关

        public int? SingleTone { get; set; } = 0;

        /// <summary>
        /// Nullable with a default of 0, so null appears only if it is assigned explicitly.
        /// </summary>
        public int? TOT_RekeyDelay { get; set; } = 0;

        /// <summary>
        /// Both passwords start as empty strings rather than null, so length checks and comparisons
        /// work on a new instance without null checks.
        /// </summary>
        public string Pwd_Read { get; set; } = String.Empty;
        public string Pwd_Write { get; set; } = String.Empty;


        /// <summary>
        /// 非对应的频率点(转频)
        /// </summary>
        public int? VFOAFreDiffSwitch { get; set; }

        /// <summary>
        /// The B-side counterpart of VFOAFreDiffSwitch. Both have no initializer, so both start as
        /// null.
        /// </summary>
        public int? VFOBFreDiffSwitch { get; set; }

        /// <summary>
        /// Sensitivity 灵敏度
        /// </summary>
        public int? SpreadSpectrumMode { get; set; } = 0;

        /// <summary>
        /// [None]=0.Melodic=1.Boolean=2
        /// </summary>
        public int? Region { get; set; } = 1;

        /// <summary>
        /// Silent Reminder 静音提醒操作表中
        /// </summary>
        public bool IsSilentReminder { get; set; }

        /// <summary>
        /// 对应操作表“转频”
        /// </summary>
        public bool IsShock { get; set; }

        /// <summary>
        /// The six tone slots all default to 67.0. Decimal keeps the single fractional digit exact,
        /// so 67.0 compares equal to 67.0m without rounding issues.
        /// </summary>
        public decimal? CTC1 { get; set; } = 67.0m;
        public decimal? CTC2 { get; set; } = 67.0m;
        public decimal? CTC3 { get; set; } = 67.0m;
        public decimal? CTC4 { get; set; } = 67.0m;
        public decimal? CTC5 { get; set; } = 67.0m;
        public decimal? CTC6 { get; set; } = 67.0m;

        /// <summary>
        /// 0=None
        /// </summary>
        public string CTC1Str { get; set; }
        /// <summary>
        /// Like CTC1Str, these display strings have no initializer and start as null. They are not
        /// derived from the matching CTC value anywhere in this class.
        /// </summary>
        public string CTC2Str { get; set; }
        public string CTC3Str { get; set; }
        public string CTC4Str { get; set; }
        public string CTC5Str { get; set; }
        public string CTC6Str { get; set; }

        /// <summary>
        /// The six code slots all default to 23 and are non-nullable, unlike the CTC slots, so they
        /// can never be null.
        /// </summary>
        public int DPL1 { get; set; } = 23;

        public int DPL2 { get; set; } = 23;

        public int DPL3 { get; set; } = 23;

        public int DPL4 { get; set; } = 23;

        public int DPL5 { get; set; } = 23;

        public int DPL6 { get; set; } = 23;

        /// <summary>
        /// Display text for DPL1 to DPL6. These start as null and are kept separately from the
        /// numeric codes, so the two can disagree.
        /// </summary>
        public string DPL1Str { get; set; }

        public string DPL2Str { get; set; }

        public string DPL3Str { get; set; }

        public string DPL4Str { get; set; }

        public string DPL5Str { get; set; }

        public string DPL6Str { get; set; }
        #endregion
    }
}
