namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Emergency setting sheet; the defaults describe a single sheet at index 0 with every mode set
    /// to 0.
    /// </summary>
    public class C3_Emer
    {
        /// <summary>
        /// 模式数量 0‑16
        /// </summary>
        public int? AlarmSheetCount { get; set; }= 1 ;
        /// <summary>
        /// 紧急设置模式索引
        /// </summary>
        public int? AlarmSheetIndex { get; set; }= 0 ;
        /// <summary>
        /// 紧急设置模式名称
        /// </summary>
        public string AlarmSheetName { get; set; } = "Emergency";
        /// <summary>
        /// 警报类型
        /// </summary>
        public int? AlarmType { get; set; }= 0 ;
        /// <summary>
        /// 警报声音模式
        /// </summary>
        public int? AlarmToneMode { get; set; }= 0 ;
        /// <summary>
        /// 警报模式
        /// </summary>
        public int? AlarmMode { get; set; }= 0 ;
        /// <summary>
        /// 警报呼叫模式
        /// </summary>
        public int? AlarmCallMode { get; set; }= 0 ;
        /// <summary>
        /// 警报返回频道
        /// </summary>
        public int? AlarmRevertCh { get; set; }= 0 ;
        /// <summary>
        /// 警报频道
        /// </summary>
        public int? AlarmTransmittingChannelType { get; set; }= 0 ;
        /// <summary>
        /// 警报持续时间
        /// </summary>
        public int? AlarmDuration { get; set; }= 0 ;
        /// <summary>
        /// 警报运行周期
        /// </summary>
        public int? AlarmCycle { get; set; }= 0 ;
        /// <summary>
        /// 警报间隔周期
        /// </summary>
        public int? AlarmInterval { get; set; }= 0 ;
        /// <summary>
        /// 警报MIC时间
        /// </summary>
        public int? AlarmMICTime { get; set; }= 0 ;
        /// <summary>
        /// 警报ID
        /// </summary>
        public string AlarmID { get; set; } = string.Empty;
    }
}
