namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Alarm system settings. All the ints are nullable and start null, and the alias starts null.
    /// </summary>
    public class H1_SimulationSystem
    {
        /// <summary>
        /// 数据表索引
        /// </summary>
        public int? AlarmSysDataSheetIndex { get; set; }
        /// <summary>
        /// 报警系统别名
        /// </summary>
        public string AlarmSystemAlias { get; set; }
        /// <summary>
        /// 紧急报警
        /// </summary>
        public int? AlarmEmergency { get; set; }
        /// <summary>
        /// 紧急报警类型
        /// </summary>
        public int? AlarmEmergencyType { get; set; }
        /// <summary>
        /// 紧急报警群呼ID
        /// </summary>
        public int? AlarmEmergencyGroup { get; set; }
        /// <summary>
        /// 报警持续时间
        /// </summary>
        public int? AlarmSecond { get; set; }
        /// <summary>
        /// 送话持续时间
        /// </summary>
        public int? ShootSecond { get; set; }
        /// <summary>
        /// 接收持续时间
        /// </summary>
        public int? ReceiveSecond { get; set; }
        /// <summary>
        /// 报警信道选择
        /// </summary>
        public int? ChoiceChannnel { get; set; }
        /// <summary>
        /// 报警信道 模拟信道
        /// </summary>
        public int? AnalogChannnel { get; set; }

        /// <summary>
        /// 紧急循环
        /// </summary>
        public int? Cycle { get; set; }
    }
}
