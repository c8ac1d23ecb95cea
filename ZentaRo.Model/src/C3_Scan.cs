namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Scan group sheet; ChannelsNum is kept separately from Channels, so update both together.
    /// </summary>
    public class C3_Scan
    {
        /// <summary>
        /// 扫描组模式数量
        /// </summary>
        public int ScanSheetCount { get; set; }= 1 ;
        /// <summary>
        /// 扫描组模式索引
        /// </summary>
        public int ScanSheetIndex { get; set; }
        /// <summary>
        /// 扫描组模式名称
        /// </summary>
        public string ScanSheetName { get; set; } = "Channel_Scan";
        /// <summary>
        /// 指定扫描组发射频道
        /// </summary>
        public int? SpecifyTransmitChannel { get; set; }= 0 ;

        /// <summary>
        /// 扫描停留条件  0 载波停止 1 信息停止
        /// </summary>
        public int? ScanStayConditions { get; set; }= 0 ;
        /// <summary>
        /// 扫描停留时长
        /// </summary>
        public int? HangTime { get; set; }= 1 ;
        /// <summary>
        /// 扫描是否开启回话
        /// </summary>
        public bool? IsTalkback { get; set; }= false ;
        /// <summary>
        /// 首次开始扫描条件
        /// </summary>
        public int? StartCondition { get; set; }= 0 ;
        /// <summary>
        /// 扫描频道数量
        /// </summary>
        public int? ChannelsNum { get; set; }= 0 ;
        /// <summary>
        /// 扫描频道数据
        /// </summary>
        public List<int> Channels { get; set; } = new List<int>();
        /// <summary>
        /// 发射频道
        /// </summary>
        public int? TransmitChannel { get; set; }= 0 ;
        /// <summary>
        /// 优先频道 1
        /// </summary>
        public int? PriorityChannel1 { get; set; }= 65535 ;
        /// <summary>
        /// 优先频道 1 名称
        /// </summary>
        public string PriorityChannel1Name { get; set; }
        /// <summary>
        /// 发射频道名称
        /// </summary>
        public string TransmitChannelName { get; set; }
        /// <summary>
        /// 优先频道 2
        /// </summary>
        public int? PriorityChannel2 { get; set; }= 65535 ;
        /// <summary>
        /// 优先频道 2 名称
        /// </summary>
        public string PriorityChannel2Name { get; set; }
        /// <summary>
        /// 指定发射频道名称
        /// </summary>
        public string SpecifyTransmitChannelName { get; set; }
        /// <summary>
        /// 扫描停留条件名称
        /// </summary>
        public string ScanStayConditionsName { get; set; }
        /// <summary>
        /// 扫描停留时长名称
        /// </summary>
        public string HangTimeName { get; set; }
        /// <summary>
        /// 扫描回话名称
        /// </summary>
        public string IsTalkbackName { get; set; }
        /// <summary>
        /// 首次开始扫描条件名称
        /// </summary>
        public string StartConditionName { get; set; }
        /// <summary>
        /// 扫描起始频率
        /// </summary>
        public decimal? StartFre { get; set; }
        /// <summary>
        /// Text forms of the scan start and end frequencies, which have no default.
        /// </summary>
        public string StartFreStr { get; set; }
        /// <summary>
        /// 扫描结束频率
        /// </summary>
        public decimal? EndFre { get; set; }
        public string EndFreStr { get; set; }
        /// <summary>
        /// ScanMode defaults to 0; priority channels use 65535, the ushort maximum, as their
        /// default.
        /// </summary>
        public int? ScanMode { get; set; }= 0 ;
    }
}
