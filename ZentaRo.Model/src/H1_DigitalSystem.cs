using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_DTMF
    /// 是否可用：是
    /// 数据库： GCPlus5/GC66PLUS_SYSTEM_ALM,GCPlus5/REG_SX2685_FS3664_FM1808_CODEPLUS_SYSTEM_ALM
    /// </summary>
    public class H1_DigitalSystem
    {
        /// <summary>
        /// Alarm system row. Each setting is paired with a Name string for display. The strings
        /// have no initializer and start null, and nothing here keeps a value and its name in step.
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// 报警系统序号
        /// </summary>
        public int? AlarmSystemIndex { get; set; }
        /// <summary>
        /// 报警系统别名
        /// </summary>
        public string AlarmSystemAlias { get; set; }
        /// <summary>
        /// 报警类型
        /// </summary>
        public int? AlarmType { get; set; }
        public string AlarmTypeName { get; set; }
        /// <summary>
        /// 报警模式
        /// </summary>
        public int? AlarmMode { get; set; }
        public string AlarmModeName {  get; set; }
        /// <summary>
        /// 报警信道
        /// </summary>
        public int? AlarmChannel { get; set; }
        public string AlarmChannelName { get; set; }
        /// <summary>
        /// 紧急循环
        /// 0  关闭
        /// 1  开启
        /// </summary>
        public int? EmergCycles { get; set; } = 0;
        /// <summary>
        /// The value defaults to 0, which means off.
        /// </summary>
        public string EmergCyclesName { get; set; }
        /// <summary>
        /// 报警响应谢绝发射次数
        /// </summary>
        public int? ImpoliteLaunchNumber { get; set; }
        public string ImpoliteLaunchNumberName { get; set; }
        /// <summary>
        /// 报警响应允许发射次数
        /// </summary>
        public int? PoliteLaunchNumber { get; set; }
        public string PoliteLaunchNumberName { get; set; }
        /// <summary>
        /// 建报警持续时间
        /// </summary>
        public int? AlarmDuration { get; set; } = 0;
        public string AlarmDurationName { get; set; }
        /// <summary>
        /// 自动回拨开关
        /// </summary>
        public bool IsAutoCall { get; set; }
        /// <summary>
        /// Display text for a bool. It starts null while the bool starts false.
        /// </summary>
        public string IsAutoCallName { get; set; }
        /// <summary>
        /// 疑问送话次数
        /// </summary>
        public int? CallNumber { get; set; }
        public string CallNumberName { get; set; }
        /// <summary>
        /// 送话响应间隔时间
        /// </summary>
        public int? HotMicroSecond { get; set; }
        public string HotMicroSecondName { get; set; }
        /// <summary>
        /// 送话响应录音时间
        /// </summary>
        public int? RecSecond { get; set; }
        public string RecSecondName { get; set; }
        /// <summary>
        /// 是否允许报警打断
        /// </summary>
        public bool IsInterruptAlarm { get; set; }
        public string IsInterruptAlarmName { get; set; }
        /// <summary>
        /// 报警短信发送开关
        /// </summary>
        public bool IsSendMessage { get; set; }
        public string IsSendMessageName { get; set; }

        /// <summary>
        /// 越界错误提示
        /// </summary>
        public string? ErrorMsg { get; set; }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool IsEdit { get; set; }
    }
}
