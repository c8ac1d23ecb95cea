using ZentaRo.Model.Spec;
using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// One row of the digital alarm system table. Each number has a matching Name string used for
    /// display; the two are set separately, so both need updating together.
    /// </summary>
    public class NR40_DigitalSystem
    {
        /// <summary>
        /// Nullable string row key. Rows built without one have a null Index.
        /// </summary>
        public string? Index { get; set; }

        /// <summary>
        /// 对应数字告警系统
        /// </summary>
        public int? AlarmSystemIndex { get; set; }
        public string AlarmSystemAlias { get; set; }

        /// <summary>
        /// 告警类型
        /// </summary>
        public int? AlarmType { get; set; }
        public string AlarmTypeName { get; set; }
        /// <summary>
        /// 告警模式
        /// </summary>
        public int? AlarmMode { get; set; }
        public string AlarmModeName { get; set; }
        /// <summary>
        /// 告警通道
        /// </summary>
        public int? AlarmChannel { get; set; }
        public string AlarmChannelName { get; set; }

        /// <summary>
        /// 报警周期
        /// </summary>
        public int? EmergCycles { get; set; }
        public string EmergCyclesName { get; set; }
        /// <summary>
        /// 不礼貌呼叫次数
        /// </summary>
        public int? ImpoliteLaunchNumber { get; set; }
        public string ImpoliteLaunchNumberName { get; set; }
        /// <summary>
        /// 告警保持时间
        /// </summary>
        public int? AlarmDuration { get; set; }
        public string AlarmDurationName { get; set; }
        /// <summary>
        /// 礼貌呼叫次数
        /// </summary>
        public int? PoliteLaunchNumber { get; set; }
        public string PoliteLaunchNumberName { get; set; }
        /// <summary>
        /// 自动发送定位请求
        /// </summary>
        public bool IsAutoCall { get; set; }
        public string IsAutoCallName { get; set; }
        /// <summary>
        /// 发送定位请求间隔时间 
        /// </summary>
        public int? CallNumber { get; set; }
        public string CallNumberName { get; set; }
        /// <summary>
        /// 声控等候说话秒数
        /// </summary>
        public int? HotMicroSecond { get; set; }
        public string HotMicroSecondName { get; set; }
        /// <summary>
        /// 声控倒数录音时间
        /// </summary>
        public int? RecSecond { get; set; }
        public string RecSecondName { get; set; }
        /// <summary>
        /// 接收数字遇警中断
        /// </summary>
        public bool IsInterruptAlarm { get; set; }
        public string IsInterruptAlarmName { get; set; }
        /// <summary>
        /// 接收报警信息时有文字音频短信提示
        /// </summary>
        public bool IsSendMessage { get; set; }
        public string IsSendMessageName { get; set; }
        /// <summary>
        /// Per-row validation text and edit flag. They belong to editing, not to the radio's
        /// settings.
        /// </summary>
        public string ErrorMsg { get; set; }
        public bool IsEdit { get; set; }
    }

    /// <summary>
    /// Timers with defaults of 10 s to enter, 10 s to exit and 5 s of warning beforehand.
    /// </summary>
    public class NR40_Invert
    {
        public bool IsInvert { get; set; } = true;

        public int EnterSecond { get; set; } = 10;
        public int ExitSecond { get; set; } = 10;
        public int InvertPreSecond { get; set; } = 5;

    }

    /// <summary>
    /// Analogue alarm system entry. Codes are zero-based, as listed: type 0 is CDTSS and group 0 is
    /// A1.
    /// </summary>
    public class NR40_SimulationSystem
    {
        public int? AlarmSysDataSheetIndex { get; set; }
        public string AlarmSystemAlias { get; set; }
        /// <summary>
        /// 报警紧急 0 - 1
        /// </summary>
        public int? AlarmEmergency { get; set; }

        /// <summary>
        /// 报警类型 0-CDTSS 1-DTSS 2-MDC1200
        /// </summary>
        public int? AlarmEmergencyType { get; set; }

        /// <summary>
        /// 报警组 0-A1 1-A2 2-A3 3-A4
        /// </summary>
        public int? AlarmEmergencyGroup { get; set; }
        /// <summary>
        /// 报警超时 1秒-190秒
        /// </summary>
        public int? AlarmSecond { get; set; }
        /// <summary>
        /// 发射等待 1秒-190秒
        /// </summary>
        public int? ShootSecond { get; set; }
        /// <summary>
        /// 接收等待 1秒-190秒
        /// </summary>
        public int? ReceiveSecond { get; set; }
        /// <summary>
        /// 选呼通道 0-关闭 1-通道一 2-通道二
        /// </summary>
        public int? ChoiceChannnel { get; set; }
        /// <summary>
        /// 模拟通道 0-关闭 1-通道一 2-通道二
        /// </summary>
        public int? AnalogChannnel { get; set; }
        /// <summary>
        /// Has no stated range, unlike the second counts above.
        /// </summary>
        public int? Cycle { get; set; }
    }

    /// <summary>
    /// Lone-worker timers, enabled by default. ResponseTime and RemindTime default to 10 each;
    /// ResponseOperation starts at 0.
    /// </summary>
    public class NR40_SingleWorker
    {
        /// <summary>
        /// false 关闭, true 开启
        /// </summary>
        public bool IsSingle { get; set; } = true;
        /// <summary>
        /// 0S - 20S
        /// </summary>
        public int ResponseOperation { get; set; }
        public int ResponseTime { get; set; } = 10;
        public int RemindTime { get; set; } = 10;

        /// <summary>
        /// Man-down is off by default and set independently of IsSingle.
        /// </summary>
        public bool ManDown { get; set; }
    }
}
