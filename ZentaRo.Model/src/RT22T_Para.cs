using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 对讲机基础信息模型：用于描述整机的基础属性（数据版本、软件版本、固件版本、频率范围、机型等）
    /// </summary>
    [ByteModel(0, 128)]
    public class RT22T_Para
    {
        /// <summary>
        /// 模块名称：应该是 机型
        /// </summary>
        [ByteField(0, 10, EncodingType.ASCII)]
        public string ModelName { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [ByteField(10, 10, EncodingType.ASCII)]
        public string Model { get; set; }

        /// <summary>
        /// 序列号：原始字节序列
        /// </summary>
        [ByteField(20, 16)]
        public byte[] SerialNumber { get; set; }

        /// <summary>
        /// 构建号：原始字节序列
        /// </summary>
        [ByteField(36, 10)]
        public byte[] BuildNumber { get; set; }

        /// <summary>
        /// FCC ID：原始字节序列
        /// </summary>
        [ByteField(46, 10)]
        public byte[] FCCID { get; set; }

        /// <summary>
        /// 软件版本：原始字节序列
        /// </summary>
        [ByteField(56, 16)]
        public byte[] SoftVer { get; set; }

        /// <summary>
        /// 硬件版本：原始字节序列
        /// </summary>
        [ByteField(72, 16)]
        public byte[] HardWareVer { get; set; }

        /// <summary>
        /// 保留：原始字节序列
        /// </summary>
        [ByteField(88, 8)]
        public byte[] Rev { get; set; }

        /// <summary>
        /// 销售区域代码：不同销售区域对应不同的频段/法规限制（0=通用，1=欧洲，2=美国等）
        /// </summary>
        [ByteField(96, 1)]
        public int SaleArea { get; set; }

        /// <summary>
        /// 电量信息
        /// </summary>
        [ByteField(97, 1)]
        public int? Battery { get; set; }

        /// <summary>
        /// 频率起始值：设备支持的最低频率（单位：MHz）
        /// </summary>
        public double? FrequencyStart { get; set; } = 400;

        /// <summary>
        /// 频率起始值字符串：用于界面显示（如"400.00000"）
        /// </summary>
        public string FrequencyStartStr { get; set; } = "400.00000";

        /// <summary>
        /// 频率结束值：设备支持的最高频率（单位：MHz）
        /// </summary>
        public double? FrequencyEnd { get; set; } = 480;

        /// <summary>
        /// 频率结束值字符串：用于界面显示（如"480.00000"）
        /// </summary>
        public string FrequencyEndStr { get; set; } = "480.00000";

        /// <summary>
        /// 频段
        /// </summary>
        public int Region { get; set; }

        /// <summary>
        /// 宽窄模式
        /// </summary>
        public int CHType { get; set; }
    }
}
