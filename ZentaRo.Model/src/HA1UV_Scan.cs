/*
 * Describes one channel scan sheet: member channels, transmit and priority channel codes, stay and
 * hang settings, and edit and error state. Membership is held three ways, as an int list, a
 * decimal count and a text form, and nothing here keeps them in step. Each nullable code has a
 * string companion that the class never derives from it.
 */
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_Scan
    {
        public string Index { get; set; }
        /// <summary>
        /// 表的索引
        /// </summary>
        public int ScanSheetIndex { get; set; }
        /// <summary>
        /// ScanNum has no initializer, so it starts null; the other nullable codes start at 0.
        /// </summary>
        public int? ScanNum { get; set; }
        /// <summary>
        /// 表的状态
        /// </summary>
        public bool ScanStatus { get; set; }
        public string ScanSheetName { get; set; } = string.Empty;
        /// <summary>
        /// 指定的发射信道Hex
        /// </summary>
        public int? SpecifyTransmitChannel { get; set; } = 0;
        /// <summary>
        /// 指定的发射信道
        /// </summary>
        public string SpecifyTransmitChannelName { get; set; }
        public int? ScanStayConditions { get; set; } = 0;
        public string ScanStayConditionsName { get; set; }
        /// <summary>
        /// 挂起时间Hex
        /// </summary>
        public int? HangTime { get; set; } = 0;
        /// <summary>
        /// 挂起时间
        /// </summary>
        public string HangTimeName { get; set; }
        /// <summary>
        /// IsTalkback is a plain bool that starts false, yet it keeps a string companion like the
        /// coded values.
        /// </summary>
        public bool IsTalkback { get; set; }
        public string IsTalkbackName { get; set; }
        /// <summary>
        /// 扫描信号的信道(hex)
        /// </summary>
        public List<int> Channels { get; set; } = new List<int>();
        /// <summary>
        /// 扫描信道的个数
        /// </summary>
        public decimal ChannelsNum { get; set; }
        /// <summary>
        /// 扫描的信道(例：1、3、5 (bit0~7,bit8·~15)
        /// </summary>
        public string ChannelMembers { get; set; }
        /// <summary>
        /// 发送信道
        /// </summary>
        public int? TransmitChannel { get; set; } = 0;
        /// <summary>
        /// TransmitChannel and SpecifyTransmitChannel are separate codes with separate companions,
        /// so setting one leaves the other unchanged.
        /// </summary>
        public string TransmitChannelName { get; set; }
        /// <summary>
        /// 优先信道1
        /// </summary>
        public int? PriorityChannel1 { get; set; } = 0;
        /// <summary>
        /// The two priority channels are independent codes that start at 0, and nothing here stops
        /// both from holding the same channel.
        /// </summary>
        public string PriorityChannel1Name { get; set; }
        /// <summary>
        /// 优先信道2
        /// </summary>
        public int? PriorityChannel2 { get; set; } = 0;
        public string PriorityChannel2Name { get; set; }
        /// <summary>
        /// 扫描方式
        /// </summary>
        public int? ScanMode { get; set; } = 0;
        public string ScanModeName { get; set; }

        public bool IsEdit { get; set; }

        public string ErrorMessage { get; set; }
    }
}
