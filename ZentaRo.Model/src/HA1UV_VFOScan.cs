/*
 * Holds the VFO scan settings, mixing nullable codes that have string companions with decimal
 * frequency limits that have text twins.
 */
using System;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_VFOScan
    {
        public int? ScanSheetIndex { get; set; } = 0;
        public int? ScanNum { get; set; }
        public string Index { get; set; }       //读取表的数据
        public int? SpecifyTransmitChannel { get; set; } = 0;    //指定发射信道(HEX)
        public string SpecifyTransmitChannelName { get; set; } //指定发射信道(text)
        public int? ScanStayConditions { get; set; } = 0;   //驻留条件
        public string ScanStayConditionsName { get; set; }  //驻留条件
        public int? HangTime { get; set; } = 0;          //挂起时间
        public string HangTimeName { get; set; } //挂起时间
        public bool IsTalkback { get; set; }        //讲话返回
        public string IsTalkbackName { get; set; } //讲话返回
        public int? ScanStartCondition { get; set; } = 0;    //扫描启动条件
        /// <summary>
        /// The VHF start and end defaults of 136 and 480 match their text twins, which are written
        /// with five decimals. Setting the decimal does not update the string.
        /// </summary>
        public decimal? VHFFreq_Start { get; set; } = 136; //VFO扫描启动频率(VHF)
        public string VHFFreq_StartStr { get; set; } = "136.00000";
        public decimal? VHFFreq_End { get; set; } = 480; //VFO扫描结束频率(VHF)
        public string VHFFreq_EndStr { get; set; } = "480.00000";
        /// <summary>
        /// The UHF limits have no initializer, so they start null, unlike the VHF pair.
        /// </summary>
        public decimal? UHFFreq_Start { get; set; } //VFO扫描启动频率(UHF)
        public decimal? UHFFreq_End { get; set; } //VFO扫描结束频率(UHF)
        public int? ScanMode { get; set; } = 0;   //扫描方式
    }
}
