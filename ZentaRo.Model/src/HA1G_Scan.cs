using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 扫描模式
    /// </summary>
    public class HA1G_Scan
    {
        /// <summary>
        /// 扫描模式工作表序号
        /// </summary>
        public int? ScanSheetIndex { get; set; } = 0;

        /// <summary>
        /// 扫描模式工作表名称
        /// </summary>
        public string ScanSheetName { get; set; } = string.Empty;

        /// <summary>
        /// 序号
        /// </summary>
        public int? ScanNum { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 扫描状态
        /// </summary>
        public bool ScanStatus;

        /// <summary>
        /// 扫描状态名称
        /// </summary>
        public string ScanStatusName { get; set; }

        /// <summary>
        /// 指定发射通道
        /// </summary>
        public int? SpecifyTransmitChannel { get; set; } = 0;

        /// <summary>
        /// 指定发射通道
        /// </summary>
        public string SpecifyTransmitChannelName { get; set; }       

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
        /// 频道数
        /// </summary>
        public int ChannelsNum { get; set; }

        /// <summary>
        /// 成员
        /// </summary>
        public List<int> Channels { get; set; } = new List<int>();

        /// <summary>
        /// 成员
        /// </summary>
        public string ChannelMembers { get; set; }

        /// <summary>
        /// 发射通道
        /// </summary>
        public int? TransmitChannel { get; set; } = 0;

        /// <summary>
        /// 发射通道名称
        /// </summary>
        public string TransmitChannelName { get; set; }

        /// <summary>
        /// 优先通道1
        /// </summary>
        public int? PriorityChannel1 { get; set; } = 65535;

        /// <summary>
        /// 优先通道1名称
        /// </summary>
        public string PriorityChannel1Name { get; set; }

        /// <summary>
        /// 优先通道2
        /// </summary>
        public int? PriorityChannel2 { get; set; } = 65535;

        /// <summary>
        /// 优先通道2名称
        /// </summary>
        public string PriorityChannel2Name { get; set; }

        /// <summary>
        /// 扫描模式
        /// </summary>
        public int? ScanMode { get; set; } = 0;

        /// <summary>
        /// 扫描模式名称
        /// </summary>
        public string ScanModeName { get; set; }

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
