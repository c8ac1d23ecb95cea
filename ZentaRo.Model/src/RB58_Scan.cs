using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 扫描参数
    /// </summary>
    [ByteModel(0, ByteOverallLen, 0, 2, 0x04, 0x98, 0x1, 0)]
    public class RB58_Scan
    {
        /// <summary>
        /// 扫描全部长度
        /// </summary>
        public const int ByteOverallLen = 0x9C;

        /// <summary>
        /// 机器byte[]
        /// 当前扫描模式的编号
        /// 2字节(两个8bit)
        /// </summary>
        [ByteField(true, 2, 2, 0x1, 0)]
        public int ScanSheetIndex { get; set; }

        /// <summary>
        /// 当前扫描模式的数量<br/>
        /// 默认为1，当前型号无多扫描模式
        /// </summary>
        public int ScanSheetCount = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 扫描列表名称，存储ASCII字符
        /// </summary>
        [ByteField(0, 0xe, EncodingType.ASCII)]
        public string ScanSheetName { get; set; } = "Channel_Scan"; //Scan id Channel1_Scan

        /// <summary>
        /// 机器byte[]
        /// 指定发射信道
        /// 半个字节(4bit) 0:开启，1:关闭
        /// 值为偶数时指定传输通道
        /// </summary>
        [ByteField(0xe,1, 4, 4, EncodingType.UTF8)]
        public int? SpecifyTransmitChannel { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 停留条件
        /// 0：STE/RT/语音激活（选择）
        /// 1：关闭
        /// 2：手持接收
        /// </summary>
        [ByteField(0xe, 1, 0, 4, EncodingType.UTF8)]
        public int? ScanStayConditions { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 挂断时间单位：2秒
        /// </summary>
        [ByteField(0xf, 1, 4, 4, EncodingType.UTF8)]
        public int? HangTime { get; set; } = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 对讲 
        /// the holding time =1
        /// GPS number =2
        /// Downlink sensitivity =3
        /// 是否开启对讲
        /// 半个字节(4bit) third bit： true=>1, false=>0
        /// </summary>
        [ByteField(0xf, 1, 3, 1, EncodingType.UTF8)]
        public bool? IsTalkback { get; set; } = false;

        /// <summary>
        /// 机器byte[]
        /// 扫描通道数量
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0x10, 1)]
        public int? ChannelsNum { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 扫描通道列表 关联存储多个指定数量的通道，
        /// 刷新最大时为 127 个扫描通道
        /// </summary>
        [ByteField(0x18, 0x80, true, 2)]
        public List<int> Channels { get; set; } = new List<int>();

        /// <summary>
        /// 机器byte[]
        /// 发射信道
        /// </summary>
        [ByteField(0x11, 2)]
        public int? TransmitChannel { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 发射信道1
        /// 最大值：65535
        /// </summary>
        [ByteField(0x13, 2)]
        public int? PriorityChannel1 { get; set; } = 65535;   //13 14  2

        /// <summary>
        /// 机器byte[]
        /// 发射信道2
        /// 最大值：65535
        /// </summary>
        [ByteField(0x15, 2)]
        public int? PriorityChannel2 { get; set; } = 65535;   //15 16  2

        /// <summary>
        /// 机器byte[]
        /// 扫描模式
        /// 0：选择(SCAN) 
        /// 1.优先电话线(PTP1)
        /// 2: 优先电话线(PTP2)
        /// 3: 优先电话线(PTP1) ^ PTP2
        /// </summary>
        [ByteField(0x17, 1)]
        public int? ScanMode { get; set; } = 0x0;

    }

}
