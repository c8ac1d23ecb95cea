using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Holds the device-wide settings. Many switches are int flags that start at 0 rather than
    /// bool. In the band list, scan, dual-watch and auto-discern switches, 0 means on and 1 means
    /// off, which is the reverse of the usual sense. Null in a nullable field means unset and must
    /// not be read as off. BatteryDelayTime defaults to 6, outside its listed range of 0 to 4. The
    /// read and write passwords default to eight '0' characters.
    /// </summary>
    public class RM15_Settings
    {
        /// <summary>
        /// Battery state flag. It is nullable with no default, so it stays null until a value is
        /// loaded.
        /// </summary>
        public int? IsBattery { get; set; }

        /// <summary>
        /// Display contrast. Nullable, so null means not loaded.
        /// </summary>
        public int? Contrast { get; set; }

        /// <summary>
        /// Operating mode. This is a non-nullable int, so it starts at 0 and cannot show that no
        /// value was read.
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// Current channel number. Nullable with no default.
        /// </summary>
        public int? CurrentChannel { get; set; }

        /// <summary>
        /// Scan flag as bool. It starts false and has no unset state, unlike the int switches
        /// further down.
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// Key lock flag. It starts false.
        /// </summary>
        public bool IskeyLock { get; set; }

        /// <summary>
        /// Recording switch. It is nullable bool, so null, false and true are three separate
        /// states.
        /// </summary>
        public bool? Is_Record { get; set; }

        /// <summary>
        /// How recordings are saved, as a code. Nullable.
        /// </summary>
        public int? SaveRecordWay { get; set; }

        /// <summary>
        /// Recording retention priority flag. It starts false.
        /// </summary>
        public bool RecordingRetentionFirst { get; set; }

        /// <summary>
        /// USA call channel. Nullable with no default.
        /// </summary>
        public int? USACallChannel { get; set; }

        /// <summary>
        /// INT call channel. Nullable with no default.
        /// </summary>
        public int? INTCallChannel { get; set; }

        /// <summary>
        /// CAN call channel. Nullable with no default.
        /// </summary>
        public int? CANCallChannel { get; set; }

        /// <summary>
        /// Channel mode code. Nullable.
        /// </summary>
        public int? ChannelMode { get; set; }

        /// <summary>
        /// Country category code. Nullable.
        /// </summary>
        public int? CountryCategory { get; set; }

        /// <summary>
        /// ID code value. IDCodeStr below holds the display text and is set separately.
        /// </summary>
        public string IDCode { get; set; }

        /// <summary>
        /// Display text for IDCode.
        /// </summary>
        public string IDCodeStr { get; set; }

        /// <summary>
        /// Reserved1 to Reserved6 are reserved values. They are nullable with no defaults.
        /// </summary>
        public int? Reserved1 { get; set; }

        public int? Reserved2 { get; set; }

        public int? Reserved3 { get; set; }

        public int? Reserved4 { get; set; }

        public int? Reserved5 { get; set; }

        public int? Reserved6 { get; set; }

        /// <summary>
        /// 读频密码
        /// </summary>
        public string Password_ReadFrequency { get; set; } = "00000000";

        /// <summary>
        /// 写频密码
        /// </summary>
        public string Password_WriteFrequency { get; set; } = "00000000";

        /// <summary>
        /// 是否接收WX锁定扫描天气频道 
        /// </summary>
        public int? IsWx_Scan { get; set; } = 0;

        /// <summary>
        /// 是否开启FM收音机
        /// </summary>
        public int? IsFM { get; set; } = 0;

        /// <summary>
        /// 是否开启NR
        /// </summary>
        public int? IsNR { get; set; } = 0;

        /// <summary>
        /// 是否开启优先扫描
        /// </summary>
        public int? IsPriorityScan { get; set; } = 0;

        /// <summary>
        /// 是否在电池电量低时发出提醒
        /// </summary>
        public int? IsLowBatteryReminder { get; set; } = 0;

        /// <summary>
        /// Timed scan switch. Defaults to 0.
        /// </summary>
        public int? IsTimeScan { get; set; } = 0;

        /// <summary>
        /// Auto scan switch. Defaults to 0.
        /// </summary>
        public int? IsAutoScan { get; set; } = 0;

        /// <summary>
        /// 是否开启自动调节背景灯亮度
        /// </summary>
        public int? IsAutoBacklight { get; set; } = 0;

        /// <summary>
        /// 允许发射开机音/关机音
        /// </summary>
        public int? IsTransmissionEndTone { get; set; } = 0;

        /// <summary>
        ///  是否使用ctdcss/ctcss/dcs
        /// </summary>
        public int? IsSubTone { get; set; } = 0;

        /// <summary>
        /// Battery level display switch. Defaults to 0.
        /// </summary>
        public int? IsDisplayBatteryLevel { get; set; } = 0;

        /// <summary>
        ///  是否自动报出电池电量
        /// </summary>
        public int? IsBatterLevelReport { get; set; } = 0;

        /// <summary>
        ///  是否发射开关机语音播报
        /// </summary>
        public int? IsVoicePrompts { get; set; } = 0;

        /// <summary>
        /// Touch tone switch. Defaults to 0.
        /// </summary>
        public int? IsTouchTone { get; set; } = 0;

        /// <summary>
        /// 是否开启EOT音,
        /// </summary>
        public int? IsEOTTone { get; set; } = 0;

        /// <summary>
        /// Monitor switch. Defaults to 0.
        /// </summary>
        public int? IsMonitor { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsFallWater { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsShock { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsVox { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsFallWaterLight { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsFallWaterAlarm { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsFallWaterEnergySaving { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsFWEarPhone { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? IsVoiceSwitch { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? ThreeWaitingSwitch { get; set; } = 0;

        /// <summary>
        /// UK recreation switch. Defaults to 0.
        /// </summary>
        public int? UKRecreationSwitch { get; set; } = 0;

        /// <summary>
        ///  无用
        /// </summary>
        public int? ATISSwitch { get; set; } = 0;

        /// <summary>
        /// 低静噪等级
        /// </summary>
        public int? SquelchLevel { get; set; } = 3;

        /// <summary>
        /// 高低电平 0-低电平 1-高低电平
        /// </summary>
        public int? PowerLevel { get; set; } = 0;

        /// <summary>
        /// 限噪音 1-in 2-in/out 3-out
        /// </summary>
        public int SingleToneSignal { get; set; } = 3;

        /// <summary>
        /// 电池类型：0=Ni-MH；1=Li-ion；2=Alkaline AA / Other
        /// </summary>
        public int? BatteryMode { get; set; } = 2;

        /// <summary>
        /// 电池节能模式: 0=禁用; 1=3秒; 2=5秒; 3=8秒; 4=10秒 
        /// </summary>
        public int? BatteryDelayTime { get; set; } = 6;

        /// <summary>
        /// USA信道A索引
        /// </summary>
        public int? ChannelUSAAIndex { get; set; } = 1;

        /// <summary>
        /// 无用
        /// </summary>
        public int? ChannelINTAIndex { get; set; } = 1;

        /// <summary>
        /// 无用
        /// </summary>
        public int? ChannelCANAIndex { get; set; } = 1;

        /// <summary>
        /// 无用
        /// </summary>
        public int? ChannelBIndex { get; set; } = 1;

        /// <summary>
        /// 麦克风等级增加：0-1-2-3-4-5
        /// </summary>
        public int? MIC { get; set; } = 0;

        /// <summary>
        /// 扬声器增益：0-1-2
        /// </summary>
        public int? SPKMain { get; set; } = 0;

        /// <summary>
        /// VOX级别
        /// </summary>
        public int? Threshold_Vox { get; set; } = 0;

        /// <summary>
        /// VOX延迟时间
        /// </summary>
        public int? VoxDelayTime { get; set; } = 1;

        /// <summary>
        /// 提示音设置指示灯语音模式 :0-英语 1-法语 2-西班牙语
        /// </summary>
        public int? Language { get; set; } = 0;

        /// <summary>
        /// 背光亮度，取值范围 1~7
        /// </summary>
        public int? BacklightBrightness { get; set; } = 0;

        /// <summary>
        /// 背光灯时长设置 0-常暗 1-常亮 2-5s 3-10s 4-20s
        /// </summary>
        public int? BacklightTime { get; set; } = 0;

        /// <summary>
        /// WX信道使用 0=CH-9-A ; 1=CH-WX1~CH-WX10
        /// </summary>
        public int? WxChannel { get; set; } = 1;

        /// <summary>
        /// 提示音
        /// </summary>
        public int? CallToneIndex { get; set; } = 1;

        /// <summary>
        /// 音量
        /// </summary>
        public int? Volume { get; set; } = 4;

        /// <summary>
        /// USA频段可用列表开关: 0-开启 1-关闭
        /// </summary>
        public int? USAChGroupAvailableSwitch { get; set; } = 0;

        /// <summary>
        /// INT频段可用列表开关: 0-开启 1-关闭
        /// </summary>
        public int? INTChGroupAvailableSwitch { get; set; } = 0;

        /// <summary>
        /// CAN频段可用列表开关: 0-开启 1-关闭
        /// </summary>
        public int? CANChGroupAvailableSwitch { get; set; } = 0;

        /// <summary>
        /// WX频段可用列表开关: 0-开启 1-关闭
        /// </summary>
        public int? WXChGroupAvailableSwitch { get; set; } = 0;

        /// <summary>
        /// USA识别发射开关: 0-开启 1-关闭
        /// </summary>
        public int? USATXAutoDiscernSwitch { get; set; } = 0;

        /// <summary>
        /// INT识别发射开关: 0-开启 1-关闭
        /// </summary>
        public int? INTTXAutoDiscernSwitch { get; set; } = 0;

        /// <summary>
        /// CAN识别发射开关: 0-开启 1-关闭
        /// </summary>
        public int? CANTXAutoDiscernSwitch { get; set; } = 0;

        /// <summary>
        /// USA频段扫描开关: 0-开启 1-关闭
        /// </summary>
        public int? USAChGroupScanSwitch { get; set; } = 0;

        /// <summary>
        /// INT频段扫描开关: 0-开启 1-关闭
        /// </summary>
        public int? INTChGroupScanSwitch { get; set; } = 0;

        /// <summary>
        /// CAN频段扫描开关: 0-开启 1-关闭
        /// </summary>
        public int? CANChGroupScanSwitch { get; set; } = 0;

        /// <summary>
        /// USA频段双守关闭: 0-开启 1-关闭
        /// </summary>
        public int? USAChGroupDoubleHomeSwitch { get; set; } = 0;

        /// <summary>
        /// INT频段双守关闭: 0-开启 1-关闭
        /// </summary>
        public int? INTChGroupDoubleHomeSwitch { get; set; } = 0;

        /// <summary>
        /// CAN频段双守: 0-开启 1-关闭
        /// </summary>
        public int? CANChGroupDoubleHomeSwitch { get; set; } = 0;
        /// <summary>
        /// USA triple-watch switch. It follows the same 0/1 layout as the INT and CAN entries next
        /// to it.
        /// </summary>
        public int? USAChGroupThreeHomeSwitch { get; set; } = 0;

        /// <summary>
        /// 无用
        /// </summary>
        public int? INTChGroupThreeHomeSwitch { get; set; } = 0;
        /// <summary>
        /// CAN triple-watch switch. Defaults to 0.
        /// </summary>
        public int? CANChGroupThreeHomeSwitch { get; set; } = 0;

        /// <summary>
        /// 发射超时计数
        /// </summary>
        public int? TOTSwitch { get; set; } = 0;

        /// <summary>
        /// 发射超时报警
        /// </summary>
        public int? TimeoutAlarmSwitch { get; set; } = 0;
    }
}
