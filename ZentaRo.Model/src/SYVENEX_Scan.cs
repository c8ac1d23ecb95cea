using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// All scan settings except Status are fields, not properties.
    /// </summary>
    public class SYVENEX_Scan
    {
        public int ScanSheetIndex;

        public bool Status { get; set; }

        /// <summary>
        /// 是否指定发射信道 后跟信道
        /// </summary>
        public int? SpecifyTransmitChannel = 0;
        /// <summary>
        /// 开启时满足条件 逐步开启 0快速模式  1减速模式
        /// </summary>
        public int? CtdcssMode = 0;
        /// <summary>
        /// 扫描方式 0本机扫描  1远程扫描
        /// </summary>
        public int? ScanMode = 0;
        /// <summary>
        /// 扫描恢复时间 0关闭  1-300S
        /// </summary>
        public int? HangTime = 1;
        /// <summary>
        /// 发射信道 0不发射 1..序号
        /// </summary>
        public int? TransmitChannel = 1;

        /// <summary>
        /// 信道序列为0 发射信道序列
        /// </summary>
        public decimal ChannelsNum;
        /// <summary>
        /// Initialized empty so callers can add channels without a null check. Entries are int
        /// channel numbers.
        /// </summary>
        public List<int> Channels = new List<int>();

        /// <summary>
        /// 传达本次扫描需要传输对讲机
        /// </summary>
        public bool IsTalkback;
    }
}
