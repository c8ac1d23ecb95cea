namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// General radio settings. The bit patterns in the comments show how many low bits of the
    /// stored byte or word each value fills, for example 000XXXXX allows 0 to 31.
    /// </summary>
    public class HA1UV_Settings
    {
        /// <summary>
        /// 静噪等级000XXXXX
        /// </summary>
        public int? SquelchLevel { get; set; } = 4;
        /// <summary>
        /// 电池模式00000xXX
        /// </summary>
        public int? BatteryMode { get; set; } = 2;
        /// <summary>
        /// 电池延时关机时间000xxxxx Minute
        /// </summary>
        public int? BatteryDelayTime { get; set; } = 0;
        /// <summary>
        /// 长按TK键
        /// </summary>
        public int? LongPress_TK { get; set; } = 0;
        /// <summary>
        /// 短按TK键
        /// </summary>
        public int? ShortPress_TK { get; set; } = 0;
        /// <summary>
        /// 长按 SK1 键
        /// </summary>
        public int? LongPress_SK1 { get; set; } = 0;
        /// <summary>
        /// 短按 SK1 键
        /// </summary>
        public int? ShortPress_SK1 { get; set; } = 0;
        /// <summary>
        /// 长按 SK2 键
        /// </summary>
        public int? LongPress_SK2 { get; set; } = 0;
        /// <summary>
        /// 短按 SK2 键
        /// </summary>
        public int? ShortPress_SK2 { get; set; } = 6;
        /// <summary>
        /// 按键时间
        /// </summary>
        public int? PressTime { get; set; } = 0;
        /// <summary>
        /// 遥爆模式 000000XX
        /// </summary>
        public int? StunMode { get; set; } = 0;
        /// <summary>
        /// VFO切换状态
        /// </summary>
        public bool? IsSwitchVFO_Channel { get; set; } = false;
        /// <summary>
        /// 背光状态
        /// </summary>
        public bool? IsScreenLight { get; set; } = false;
        /// <summary>
        /// 尾音提示
        /// </summary>
        public bool? IsRogerBeep { get; set; } = false;
        /// <summary>
        /// 拖尾消除开关
        /// </summary>
        public bool? TailEliminationSwitch { get; set; } = true;
        /// <summary>
        /// 键盘锁定状态
        /// </summary>
        public bool? IsKeyLock { get; set; } = false;
        /// <summary>
        /// 通道旋码锁定状态
        /// </summary>
        public bool? IsChannelKnobLock { get; set; } = false;
        /// <summary>
        /// 侧键锁定状态
        /// </summary>
        public bool? IsSideKeyLock { get; set; } = false;
        /// <summary>
        /// 面板锁定状态
        /// </summary>
        public bool? IsPanelLock { get; set; } = false;
        /// <summary>
        /// 密码读频率
        /// </summary>
        public string Password_ReadFrequency { get; set; } = string.Empty;
        /// <summary>
        /// 密码写频率
        /// </summary>
        public string Password_WriteFrequency { get; set; } = string.Empty;
        /// <summary>
        /// 开机密码
        /// </summary>
        public string Password_StartFrequency { get; set; } = string.Empty;
        /// <summary>
        /// 菜单语言
        /// </summary>
        public int? Language { get; set; } = 0;
        /// <summary>
        /// 发射ID
        /// </summary>
        public string RadioID { get; set; } = string.Empty;
        /// <summary>
        /// RadioName has no byte layout given, unlike most fields here.
        /// </summary>
        public string RadioName { get; set; } = string.Empty;
        /// <summary>
        /// 天气扫描
        /// </summary>
        public bool IsWx_Scan { get; set; }
        /// <summary>
        /// AGC
        /// </summary>
        public bool IsAGC { get; set; }
        /// <summary>
        /// RTC
        /// </summary>
        public bool IsRTC { get; set; }
        /// <summary>
        /// 显示电池电量
        /// </summary>
        public bool IsDisplayBatteryLevel { get; set; }
        /// <summary>
        /// V守侯时电台报告电量
        /// </summary>
        public bool IsBatterLevelReport { get; set; }
        /// <summary>
        /// 低电量报警提示
        /// </summary>
        public bool IsLowBatteryReminder { get; set; }
        /// <summary>
        /// 语音提示
        /// </summary>
        public bool IsVoicePrompts { get; set; }
        /// <summary>
        /// 按键音量
        /// </summary>
        public bool IsTouchTone { get; set; }
        /// <summary>
        /// 发送结束音
        /// </summary>
        public bool IsTransmissionEndTone { get; set; }
        /// <summary>
        /// 按键锁模式
        /// </summary>
        public int? KeyLockMode { get; set; }
        /// <summary>
        /// No default, so this stays null until loaded; it is separate from the
        /// TailEliminationSwitch flag.
        /// </summary>
        public int? TailElimination { get; set; }
        /// <summary>
        /// 中继尾音延迟时间
        /// </summary>
        public int? RelayTailDelayTime { get; set; } = 0;
        /// <summary>
        /// MIC灵敏度
        /// </summary>
        public int? MIC { get; set; } = 1;
        /// <summary>
        /// 场景模式
        /// </summary>
        public int? SceneMode { get; set; } = 1;
        /// <summary>
        /// 自动关机 00000000xx000000
        /// </summary>
        public int? ShutDown_Auto { get; set; } = 0;
        /// <summary>
        /// 菜单退出延时时间
        /// </summary>
        public int? MenuExitDelayTime { get; set; } = 0;
        /// <summary>
        /// VOX开启门限
        /// </summary>
        public int? Vox_Threshold { get; set; } = 0;
        /// <summary>
        /// VOX延时时间
        /// </summary>
        public int? Vox_DelayTime { get; set; } = 1;
        /// <summary>
        /// 频段选择 00000000xxxxxxxx
        /// </summary>
        public int? BandSelection { get; set; } = 0;
        /// <summary>
        /// 频段号 00000000xxxxxxxx
        /// </summary>
        public int? BandIndex { get; set; } = 0;
        /// <summary>
        /// 调试信道显示 00000000xx000000
        /// </summary>
        public int? ChannelDisplay { get; set; } = 0;
        /// <summary>
        /// 频段A开机状态
        /// </summary>
        public int? BandA_PowerOn { get; set; } = 0;
        /// <summary>
        /// 频段B开机状态
        /// </summary>
        public int? BandB_PowerOn { get; set; } = 0;
        /// <summary>
        /// 频段C开机状态
        /// </summary>
        public int? BandC_PowerOn { get; set; } = 0;
        /// <summary>
        /// 频段A指定区域
        /// </summary>
        public int? BandA_SpecifyZone { get; set; } = 0;
        /// <summary>
        /// 频段B指定区域
        /// </summary>
        public int? BandB_SpecifyZone { get; set; } = 0;
        /// <summary>
        /// 频段C指定区域
        /// </summary>
        public int? BandC_SpecifyZone { get; set; } = 0;
        /// <summary>
        /// 频段A指定信道
        /// </summary>
        public int? BandA_SpecifyChannel { get; set; } = 0;
        /// <summary>
        /// 频段B指定信道
        /// </summary>
        public int? BandB_SpecifyChannel { get; set; } = 0;
        /// <summary>
        /// 频段C指定信道
        /// </summary>
        public int? BandC_SpecifyChannel { get; set; } = 0;
        /// <summary>
        /// 频段A信道类型
        /// </summary>
        public int? BandA_ChannelType { get; set; } = 0;
        /// <summary>
        /// 频段B信道类型
        /// </summary>
        public int? BandB_ChannelType { get; set; } = 0;
        /// <summary>
        /// 频段C信道类型
        /// </summary>
        public int? BandC_ChannelType { get; set; } = 0;
        /// <summary>
        /// 频率步进 0000xxxx
        /// </summary>
        public int? FreStep { get; set; } = 0;
        /// <summary>
        /// 背光亮度 000xxxxx
        /// </summary>
        public int? BacklightBrightness { get; set; } = 0;
        /// <summary>
        /// 背光时间 000xxxxx
        /// </summary>
        public int? BacklightTime { get; set; } = 0;
        /// <summary>
        /// NOAA 00000000 00000xxx
        /// </summary>
        public int? NOAAChannel { get; set; } = 1;
        /// <summary>
        /// 呼叫铃声00000000000000xx
        /// </summary>
        public int? CallTone { get; set; } = 0;
        /// <summary>
        /// SpreadSpectrumMode 扩频模式 000000000000000x
        /// </summary>
        public int? SpreadSpectrumMode { get; set; } = 0;
        /// <summary>
        /// 区域 0000000000000xxx
        /// </summary>
        public int? Region { get; set; } = 1;
        /// <summary>
        /// 单音设置0000000000000xxx
        /// </summary>
        public int? SingleTone { get; set; } = 2;
        /// <summary>
        /// 信道扫描列表 0000000000000xxx
        /// </summary>
        public int? ScanList { get; set; } = 0;
        /// <summary>
        /// 电池显示模式0000000000000xxx
        /// </summary>
        public int? BatteryDisplayMode { get; set; } = 0;
        /// <summary>
        /// 对方信号收发显示0000000x
        /// </summary>
        public int? TxOrRxDisplay { get; set; } = 1;
    }
}
