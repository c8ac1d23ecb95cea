namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// General radio settings. Most values are nullable ints holding option indexes, and they
    /// default to 0 unless set otherwise. The bool? flags can be null as well as true or false, so
    /// callers must handle three states. SpreadSpectrumMode here is an int, while the property of
    /// the same name in HA1G_Para is a bool.
    /// </summary>
    public class HA1G_Settings
    {

        /// <summary>
        /// 静苗等级
        /// </summary>
        public int? SquelchLevel { get; set; } = 4;

        /// <summary>
        /// 电池电量显示模式
        /// </summary>
        public int? BatteryMode { get; set; } = 2;

        /// <summary>
        /// 滞后掉电(s)
        /// </summary>
        public int? BatteryDelayTime { get; set; } = 0;

        /// <summary>
        /// 读密码
        /// </summary>
        public string Read_Pwd { get; set; }
        /// <summary>
        /// 写密码
        /// </summary>
        public string Write_Pwd { get; set; }

        /// <summary>
        /// 开机密码
        /// </summary>
        public string PowerOn_Pwd { get; set; }

        /// <summary>
        /// 长按TK1
        /// </summary>
        public int? LongPress_Tk1 { get; set; } = 0;
        /// <summary>
        /// 短按TK1
        /// </summary>
        public int? ShortPress_Tk1 { get; set; } = 0;
        /// <summary>
        /// 长按SK1
        /// </summary>
        public int? LongPress_Sk1 { get; set; } = 0;
        /// <summary>
        /// 短按SK1
        /// </summary>
        public int? ShortPress_Sk1 { get; set; } = 0;
        /// <summary>
        /// 长按SK2
        /// </summary>
        public int? LongPress_Sk2 { get; set; } = 0;
        /// <summary>
        /// 短按SK2
        /// </summary>
        public int? ShortPress_Sk2 { get; set; } = 6;
        /// <summary>
        /// 是否单击
        /// </summary>
        public int? PressTime { get; set; } = 0;
        /// <summary>
        /// 是否开启信道模式VFO/信道
        /// </summary>
        public bool? IsSwitchVFO_Channel { get; set; } = false;
        /// <summary>
        /// 如果开启，该参数控制一直开启还是定时
        /// </summary>
        public bool? IsScreenLight { get; set; } = false;
        /// <summary>
        /// 滴答声
        /// </summary>
        public bool? IsRogerBeep { get; set; } = false;
        /// <summary>
        /// STUN模式
        /// </summary>
        public int? StunMode { get; set; } = 0;

        // 【扫描】
        public bool IsWx_Scan { get; set; }

        // 【按键锁定】
        /// <summary>
        /// 全键盘上锁关闭 是否开启 开启按钮锁
        /// </summary>
        public bool? IsKeyLock { get; set; } = false;
        /// <summary>
        /// 灵敏度自动
        /// </summary>
        public bool IsAGC { get; set; }
        /// <summary>
        /// 尾音消除
        /// </summary>
        public bool? TailEliminationSwitch { get; set; } = true;
        /// <summary>
        /// 手动选择
        /// </summary>
        public int? TailElimination { get; set; }
        /// <summary>
        /// 看门狗
        /// </summary>
        public bool IsRTC { get; set; }
        /// <summary>
        /// 电池电量显示
        /// </summary>
        public bool IsDisplayBatteryLevel { get; set; }
        /// <summary>
        /// 信道旋钮开启锁定
        /// </summary>
        public bool? IsChannelKnobLock { get; set; } = false;
        /// <summary>
        /// 侧键开启锁定
        /// </summary>
        public bool? IsSideKeyLock { get; set; } = false;

        /// <summary>
        /// 电池电量报告
        /// </summary>
        public bool IsBatterLevelReport { get; set; }
        /// <summary>
        /// 面板开启锁定
        /// </summary>
        public bool? IsPanelLock { get; set; } = false;
        /// <summary>
        /// 低电池提示
        /// </summary>
        public bool IsLowBatteryReminder { get; set; }

        /// <summary>
        /// 自动开启锁定
        /// </summary>
        public bool? IsAutoLock { get; set; } = false;
        /// <summary>
        /// 按键锁定为
        /// </summary>
        public bool? IsButtonLock { get; set; } = false;
        // 【语音】
        /// <summary>
        /// 语音提示
        /// </summary>
        public bool IsVoicePrompts { get; set; }
        /// <summary>
        /// 拨号音
        /// </summary>
        public bool IsTouchTone { get; set; }
        /// <summary>
        /// 语言模式: 0 英文 1 中文
        /// </summary>
        public int? Language { get; set; } = 0;
        /// <summary>
        /// 设备ID
        /// </summary>
        public string? RadioID { get; set; } = string.Empty;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string RadioName { get; set; } = string.Empty;

        // 【中继】
        /// <summary>
        /// 发射结束音
        /// </summary>

        public bool IsTransmissionEndTone { get; set; }

        /// <summary>
        /// 中继尾音延时时间（s)
        /// </summary>
        public int? RelayTailDelayTime { get; set; } = 0;

        // 【杂项】、场景模式

        /// <summary>
        /// MIC等级
        /// </summary>
        public int? MIC { get; set; } = 1;


        /// <summary>
        /// AGC阈值选择
        /// </summary>
        public int? AGCSpk { get; set; } = 0;


        /// <summary>
        /// 设置AGC阈值
        /// </summary>
        public int? AGCThreshold { get; set; } = 0;


        /// <summary>
        /// 场景模式
        /// </summary>
        public int? SceneMode { get; set; } = 1;


        /// <summary>
        /// 自动关机(min)
        /// </summary>
        public int? ShutDown_Auto { get; set; } = 0;


        /// <summary>
        /// 自动退出菜单(s)
        /// </summary>
        public int? MenuExitDelayTime { get; set; } = 0;


        /// <summary>
        /// VOX阈值（0 无 1 1级 2 2级 3 3级）
        /// </summary>
        public int? Vox_Threshold { get; set; } = 0;


        /// <summary>
        /// VOX延时时间
        /// </summary>
        public int? Vox_DelayTime { get; set; } = 0;


        /// <summary>
        /// 频段选择A
        /// </summary>
        public int? BandSelection { get; set; } = 0;


        /// <summary>
        /// 当前在用的频段
        /// </summary>
        public int? BandIndex { get; set; } = 0;


        /// <summary>
        /// 信道显示
        /// </summary>
        public int? ChannelDisplay { get; set; } = 0;


        /// <summary>
        /// 开机默认段A
        /// </summary>
        public int? BandA_PowerOn { get; set; } = 0;


        /// <summary>
        /// 开机默认段B
        /// </summary>
        public int? BandB_PowerOn { get; set; } = 0;


        /// <summary>
        /// 开机默认段C
        /// </summary>
        public int? BandC_PowerOn { get; set; } = 0;


        /// <summary>
        /// 指定区域A
        /// </summary>
        public int? BandA_SpecifyZone { get; set; } = 0;


        /// <summary>
        /// 指定区域B
        /// </summary>
        public int? BandB_SpecifyZone { get; set; } = 0;


        /// <summary>
        /// 指定区域C
        /// </summary>
        public int? BandC_SpecifyZone { get; set; } = 0;
        /// <summary>
        /// 指定信道A
        /// </summary>
        public int? BandA_SpecifyChannel { get; set; } = 0;


        /// <summary>
        /// 指定信道B
        /// </summary>
        public int? BandB_SpecifyChannel { get; set; } = 0;


        /// <summary>
        /// 指定信道C
        /// </summary>
        public int? BandC_SpecifyChannel { get; set; } = 0;


        /// <summary>
        /// 信道类型A
        /// </summary>
        public int? BandA_ChannelType { get; set; } = 0;


        /// <summary>
        /// 信道类型B
        /// </summary>
        public int? BandB_ChannelType { get; set; } = 0;


        /// <summary>
        /// 信道类型C
        /// </summary>
        public int? BandC_ChannelType { get; set; } = 0;


        /// <summary>
        /// VFO步进单位
        /// </summary>
        public int? FreStep { get; set; } = 0;


        /// <summary>
        /// 背光亮度
        /// </summary>
        public int? BacklightBrightness { get; set; } = 0;


        /// <summary>
        /// 背光常亮/时间
        /// </summary>
        public int? BacklightTime { get; set; } = 0;


        /// <summary>
        /// NOAA信道
        /// </summary>
        public int? NOAAChannel { get; set; } = 1;


        /// <summary>
        /// 呼叫音
        /// </summary>
        public int? CallTone { get; set; } = 0;


        /// <summary>
        /// 展频开关
        /// </summary>
        public int? SpreadSpectrumMode { get; set; } = 0;

        /// <summary>
        /// 销售区域
        /// </summary>
        public int? Region { get; set; } = 0;


        /// <summary>
        /// 按键锁定模式
        /// </summary>
        public int? KeyLockMode { get; set; } = 0;


        /// <summary>
        /// 点名1
        /// </summary>
        public int? SingleTone { get; set; } = 2;


        /// <summary>
        /// 扫描列表
        /// </summary>
        public int? ScanList { get; set; } = 0;


        /// <summary>
        /// 电池电量显示模式
        /// </summary>
        public int? BatteryDisplayMode { get; set; } = 0;


        /// <summary>
        /// 接收或发射显示
        /// </summary>
        public int? RxOrTxDisplay { get; set; } = 1;


        /// <summary>
        /// Raw byte form of the radio ID list. It has no default, so it stays null until assigned.
        /// </summary>
        public byte[] RadioIdList { get; set; }


        /// <summary>
        /// Raw byte form of the radio name list. It has no default, so it stays null until
        /// assigned.
        /// </summary>
        public byte[] RadioNameList { get; set; }
    }
}
