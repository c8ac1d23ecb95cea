using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Frequency range scan settings. The range fields are kept both as decimals and as strings
    /// with five decimal places, for example 136M and "136.00000", and nothing here keeps the two
    /// in step. VHFFreq_End defaults to 480 while the UHF bounds have no default and stay null.
    /// </summary>
    public class HA1G_VFOScan
    {
        /// <summary>
        /// 扫描模式工作表序号
        /// </summary>
        public int? ScanSheetIndex { get; set; } = 0;

        /// <summary>
        /// 序号
        /// </summary>
        public int? ScanNum { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 指定发射通道
        /// </summary>
        public int? SpecifyTransmitChannel { get; set; } = 0;

        /// <summary>
        /// 指定发射通道
        /// </summary>
        public string SpecifyTransmitChannelName { get; set; }

        /// <summary>
        /// VHF频率_起始
        /// </summary>
        public decimal? VHFFreq_Start { get; set; } = 136M;

        /// <summary>
        /// VHF频率_起始
        /// </summary>
        public string VHFFreq_StartStr { get; set; } = "136.00000";

        /// <summary>
        /// VHF频率_终止
        /// </summary>
        public decimal? VHFFreq_End { get; set; } = 480M;

        /// <summary>
        /// VHF频率_终止
        /// </summary>
        public string VHFFreq_EndStr { get; set; } = "480.00000";

        /// <summary>
        /// UHF频率_起始
        /// </summary>
        public decimal? UHFFreq_Start { get; set; }


        /// <summary>
        /// UHF频率_终止
        /// </summary>
        public decimal? UHFFreq_End { get; set; }

        /// <summary>
        /// 扫描停留条件
        /// </summary>
        public int? ScanStayConditions { get; set; } = 0;


        /// <summary>
        /// 扫描停留条件
        /// </summary>
        public string ScanStayConditionsName { get; set; }


        /// <summary>
        /// 扫描停留时间
        /// </summary>
        public int? HangTime { get; set; } = 0;


        /// <summary>
        /// 扫描停留时间
        /// </summary>
        public string HangTimeName { get; set; }


        /// <summary>
        /// 串听
        /// </summary>
        public bool IsTalkback { get; set; }

        /// <summary>
        /// 串听名称
        /// </summary>
        public string IsTalkbackName { get; set; }


        /// <summary>
        /// 扫描开始条件
        /// </summary>
        public int? ScanStartCondition { get; set; } = 0;


        /// <summary>
        /// 扫描模式
        /// </summary>
        public int? ScanMode { get; set; } = 0;
    }
}
