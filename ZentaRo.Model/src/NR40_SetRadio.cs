
namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Settings for one NR40 handheld, held as plain properties. Nullable ints mean "not set", so a
    /// missing value can be told apart from zero. Non-nullable bools default to false.
    /// </summary>
    public class NR40_SetRadio
    {

        /// <summary>
        /// 常开电平 0-9
        /// </summary>
        public int? NormallyOpen_Level { get; set; }
        /// <summary>
        /// 《常规电平》 0-9
        /// </summary>
        public int? Normal_Level { get; set; }
        /// <summary>
        /// 强化级
        /// </summary>
        public int? Intensity_Level { get; set; }
        /// <summary>
        /// 信道/频率
        /// </summary>
        public int? Channel_Or_Frequency { get; set; }
        /// <summary>
        /// 麦克风增益档
        /// </summary>
        public int? Mic_Gain { get; set; }
        /// <summary>
        /// Each AGC value is paired with an IsEdit flag, so a stored value can be told apart from
        /// one the user has changed.
        /// </summary>
        public int? AGC_ToneUP { get; set; }
        public bool? IsEditAGC_ToneUP { get; set; }

        public int? AGC_Noise_H { get; set; }

        public bool? IsEditAGC_Noise_H { get; set; }

        /// <summary>
        /// Text form of AGC_Noise_H, kept next to the number, for example as it was typed. Nothing
        /// here keeps the two in step.
        /// </summary>
        public string AGC_Noise_HStr { get; set; }

        /// <summary>
        /// 允许写
        /// </summary>
        public bool F_Writing { get; set; }
        /// <summary>
        /// 允许读
        /// </summary>
        public bool F_Reading { get; set; }
        /// <summary>
        /// 是否开启省电功能
        /// </summary>
        public bool IsPowerSaving { get; set; }
        /// <summary>
        /// 省电等级
        /// </summary>
        public int? PowerSavingModel { get; set; }
        /// <summary>
        /// 是否发射静噪
        /// </summary>
        public bool IsStunRxAndTx { get; set; }
        /// <summary>
        /// 开启声控
        /// </summary>
        public bool IsOpenVox { get; set; }
        /// <summary>
        /// 话筒优先
        /// </summary>
        public bool IsMicInOpenVox { get; set; }
        /// <summary>
        /// 降噪开关
        /// </summary>
        public bool NRSwitch { get; set; }
        /// <summary>
        /// 振动开关
        /// </summary>
        public bool MotorSwitch { get; set; }
        /// <summary>
        /// 0 - 4, 振动时间
        /// </summary>
        public int? MotorTime { get; set; }
        /// <summary>
        /// 智能音量
        /// </summary>
        public bool SmartVolume { get; set; }
        /// <summary>
        /// 0 - 2
        /// </summary>
        public int? VoiceSwitch { get; set; }
        /// <summary>
        /// 开机区域
        /// </summary>
        public int? BootArea_A { get; set; }
        /// <summary>
        /// 开机区域数值A起点
        /// </summary>
        public decimal ScanFreqBandA_Begin { get; set; }
        /// <summary>
        /// 开机区域数值A终点
        /// </summary>
        public decimal ScanFreqBandA_End { get; set; }
        /// <summary>
        /// Text forms of the scan band bounds. They are not derived from the decimal values, so a
        /// change to one must also be made to the other.
        /// </summary>
        public string ScanFreqBandA_BeginStr { get; set; }
        public string ScanFreqBandA_EndStr { get; set; }
        /// <summary>
        /// 按键音
        /// </summary>
        public bool KeyPressTone { get; set; }
        /// <summary>
        /// 允许发射音
        /// </summary>
        public bool AllowTxTone { get; set; }
        /// <summary>
        /// 发射终端音
        /// </summary>
        public bool IsTxEndTone { get; set; }
        /// <summary>
        /// 录音开关
        /// </summary>
        public bool RecordSwitch { get; set; }
        /// <summary>
        /// Factory default alias. It holds non-ASCII text, so any writer to the radio must encode
        /// it, not assume ASCII.
        /// </summary>
        public string Alias { get; set; } = "我的对讲机";
        public bool IsAGC { get; set; } = true;
        /// <summary>
        /// Empty string, not null, so callers can test the length without a null check.
        /// </summary>
        public string F_Writing_Pwd { get; set; } = string.Empty;
        public string F_Reading_Pwd { get; set; } = string.Empty;
        /// <summary>
        /// This is a public field, not a property, unlike its neighbours. Property-only mapping or
        /// binding, such as CsvHelper's default, may skip it.
        /// </summary>
        public int? DelayedStartTime = 5;
        /// <summary>
        /// Factory defaults. Changing any of them changes what a new profile holds before it is
        /// read from a radio.
        /// </summary>
        public int? VoxLevel { get; set; } = 4;
        public int? VoxHoldTime { get; set; } = 3;
        public int? ScanningMode { get; set; } = 0;
        public int? CallPrompt { get; set; } = 0;
        public int? EliminationMode { get; set; } = 0;
        public int? NoSignaling { get; set; } = 0;
        public int? StepFrequency { get; set; } = 0;

        /// <summary>
        /// Channel1 to Channel4 and Region1 to Region4 come in matched slots. Slot n of one set
        /// goes with slot n of the other.
        /// </summary>
        public int? SinglePulse { get; set; } = 0;

        /// <summary>
        /// 区域值-信道1
        /// </summary>

        public int? Channel1 { get; set; }
        /// <summary>
        /// 区域值-信道2
        /// </summary>

        public int? Channel2 { get; set; }
        /// <summary>
        /// 区域值-信道3
        /// </summary>

        public int? Channel3 { get; set; }
        /// <summary>
        /// 区域值-信道4
        /// </summary>

        public int? Channel4 { get; set; }
        /// <summary>
        /// 区域值-区域1
        /// </summary>

        public int? Region1 { get; set; }
        /// <summary>
        /// 区域值-区域2
        /// </summary>

        public int? Region2 { get; set; }
        /// <summary>
        /// 区域值-区域3
        /// </summary>

        public int? Region3 { get; set; }
        /// <summary>
        /// 区域值-区域4
        /// </summary>

        public int? Region4 { get; set; }
    }
}
