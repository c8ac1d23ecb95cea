namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Most settings here are public fields with initializers rather than properties. Serializers
    /// that only see properties will not read or write them.
    /// </summary>
    public class SYVENEX_Emer
    {
        public int? AlarmSheetIndex = 0;

        public bool LocalAlarmTone { get; set; }

        /// <summary>
        /// 报警方式
        /// </summary>
        public int? AlarmType = 0;
        /// <summary>
        /// 报警模式 0 现在频道报警 1切换频道报警 2扫描频道报警
        /// </summary>
        public int? AlarmMode = 0;
        /// <summary>
        /// 报警恢复信道
        /// </summary>
        public int? AlarmRevertCh = 0;
        /// <summary>
        /// 报警后静噪方式 0环回 1一直有效
        /// </summary>
        public int? AlarmSqlMode = 0;
        /// <summary>
        /// 报警持续时间 0 持续发射 1-10S手动复位 11-20S自动复位
        /// </summary>
        public int? AlarmDuration = 0;
        /// <summary>
        /// 报警循环时间 0连续 1-10表示停止时间为1-10S
        /// </summary>
        public int? AlarmCycle = 0;
        /// <summary>
        /// 发射持续时间 10-250S
        /// </summary>
        public int? AlarmMICTime = 10;
        /// <summary>
        /// 报警发射间隔 10-250S
        /// </summary>
        public int? AlarmFiringInterval = 10;
        public bool BackgroundTX { get; set; }

        /// <summary>
        /// This is a nullable field, so null is a third state alongside true and false.
        /// </summary>
        public bool? Status;
    }
}
