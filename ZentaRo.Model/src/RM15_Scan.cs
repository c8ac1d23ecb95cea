using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 扫描设置模型
    /// </summary>
    public class RM15_Scan
    {
        /// <summary>
        /// 数据清单表索引
        /// </summary>
        public int ScanSheetIndex = 0;

        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 是否开启：false-关闭；true-开启
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public int? SpecifyTransmitChannel = 0;

        /// <summary>
        ///  当前激活通道
        /// </summary>
        public string SpecifyTransmitChannelStr { get; set; }

        /// <summary>
        /// 参考通道
        /// </summary>
        public int? CtdcssMode = 0;

        /// <summary>
        ///  参考通道
        /// </summary>
        public string CtdcssModeStr { get; set; }

        /// <summary>
        ///  扫描通道个数
        /// </summary>
        public decimal ChannelsNum = 0;

        /// <summary>
        /// 扫描类型
        /// </summary>
        public int? ScanMode = 0;

        /// <summary>
        ///  扫描类型
        /// </summary>
        public string ScanModeStr { get; set; }

        /// <summary>
        /// 扫描间隔时间
        /// </summary>
        public int? HangTime = 1;

        /// <summary>
        ///  扫描间隔时间
        /// </summary>
        public string HangTimeStr { get; set; }

        /// <summary>
        /// 发射通道
        /// </summary>
        public int? TransmitChannel = 1;

        /// <summary>
        ///  发射通道
        /// </summary>
        public string TransmitChannelStr { get; set; }

        /// <summary>
        /// 是否为对讲通道扫描
        /// </summary>
        public bool IsTalkback;

        /// <summary>
        ///  是否为对讲通道扫描
        /// </summary>
        public string IsTalkbackStr { get; set; }

        /// <summary>
        /// 扫描通道明细
        /// <para>
        /// 只在类中使用
        /// </para>
        /// </summary>
        public List<int> Channels = new List<int>();
    }
}
