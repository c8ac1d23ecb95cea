using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道设置模型
    /// </summary>
    public class RT22T_Channel
    {
        /// <summary>
        /// 通道表索引
        /// </summary>
        public int? ChannelSheetIndex { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 接收频率
        /// </summary>
        [ByteField(0, 4)]
        public double? ReciverFre { get; set; }

        /// <summary>
        /// 接收频率
        /// </summary>
        public string ReciverFreStr { get; set; }

        /// <summary>
        /// 发射频率
        /// </summary>
        [ByteField(4, 4)]
        public double? LaunchFre { get; set; }

        /// <summary>
        /// Transmit frequency as display text. It has no byte mapping and is not read from or
        /// written to device memory.
        /// </summary>
        public string LaunchFreStr { get; set; }

        ///  <summary>
        /// 带宽
        /// 1byte - bit4-5
        ///  </summary>
        [ByteField(12, 1, 4, 2, EncodingType.UTF8)]
        public int? BandWidth { get; set; }

        /// <summary>
        ///  带宽名称
        /// </summary>
        public string BandWidthStr { get; set; }

        /// <summary>
        /// 发射功率
        /// 1byte - bit6-7
        /// </summary>
        [ByteField(12, 1, 6, 2, EncodingType.UTF8)]
        public int? ChannelPower { get; set; }

        /// <summary>
        /// Display text for ChannelPower. Not mapped to device memory.
        /// </summary>
        public string ChannelPowerStr { get; set; }

        /// <summary>
        /// 固定功率
        /// </summary>
        public bool PowerFixed { get; set; }

        /// <summary>
        /// 静噪
        /// 2byte
        /// </summary>
        [ByteField(8, 2)]
        public string ReciverValue { get; set; }

        /// <summary>
        /// Display text for ReciverValue. Not mapped.
        /// </summary>
        public string ReciverValueStr { get; set; }

        /// <summary>
        /// 2byte
        /// </summary>
        [ByteField(10, 2)]
        public string LaunchValue { get; set; }

        /// <summary>
        /// Display text for LaunchValue. Not mapped.
        /// </summary>
        public string LaunchValueStr { get; set; }

        /// <summary>
        /// 保留字段
        /// </summary>
        [ByteField(13, 3)]
        public byte[] Rev1 { get; set; }

        /// <summary>
        /// 保留
        /// </summary>
        [ByteField(12, 1, 0, 4, EncodingType.UTF8)]
        public int Rev2 { get; set; }

        /// <summary>
        /// 是否可以开启扫描
        /// </summary>
        public bool ScanAdd { get; set; }
        /// <summary>
        /// Display text for ScanAdd. Not mapped.
        /// </summary>
        public string ScanAddStr { get; set; }

        /// <summary>
        /// 是否被动态修改
        /// </summary>
        public bool IsEdit { get; set; }
    }
}
