using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 设备参数
    /// </summary>
    [ByteModel(0, ByteOverallLen)]
    public class RB58_Para
    {
        /// <summary>
        /// 设备参数全部长度
        /// </summary>
        public const int ByteOverallLen = 0x4E;

        /// <summary>
        /// 机器byte[]
        /// 软件版本
        /// 4个字节
        /// </summary>
        [ByteField(0x46, 4)]
        public byte[] SoftwareVer { get; set; }

        /// <summary>
        /// 拆解映射到SoftwareVer
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// 系统参数
        /// 当前设备能操作的发射频率范围
        /// 取值：400-470
        /// 开始值
        /// 每160偏移一个通道
        /// </summary>
        [ByteField(0x32, 4)]
        public double? Freq_Start { get; set; } = 400d;  //MHz

        /// <summary>
        /// 拆解映射到Freq_Start
        /// </summary>
        public double? FrequencyStart { get; set; } = 400d;

        /// <summary>
        /// 系统参数
        /// 当前设备能操作的发射频率范围
        /// 取值：400-470
        /// 结束值
        /// 每160偏移一个通道
        /// </summary>
        [ByteField(0x36, 4)]
        public double? Freq_End { get; set; } = 470d;  //MHz

        /// <summary>
        /// 拆解映射到Freq_End
        /// </summary>
        public double? FrequencyEnd { get; set; } = 470d;

        /// <summary>
        /// 机器byte[]
        /// 每16个字节为一个文本
        /// 设置值: 后128字节为文档开启标志
        /// 设备固定值: 4C4D2D3535303031 LM-55001
        /// 设备例如可能固定值: 4E4D2D3535363030
        /// 第二个: 5648322D31333856 VH2-1R38
        /// </summary>
        [ByteField(0, 16, EncodingType.ASCII)] //可能为机型 前0-16个字节为机器文本 5648322D31333856
        public string MachineCode { get; set; } = "RB58";

        /// <summary>
        /// 机器byte[]
        /// 每16个字节为一个文本
        /// 设置值: 后128字节为文档开启标志
        /// 回读值: 13 78 1A 78 50 C8 5D 34 11 41 2D 93 28 24 05 3B
        /// 写入值: 31 32 33 34 35 36 37 38 39 30 31 32 33 34 35 36
        /// </summary>
        [ByteField(0x22, 16, EncodingType.ASCII)]
        public string SerialNumber { get; set; } = "1234567890123456";


        /// <summary>
        /// 机器byte[] 设备固定位置
        /// 后面有1-2
        /// </summary>
        public string FirmwareVersion { get; set; } = "V1.0";
        /// <summary>
        /// 拆解映射到FirmwareVersion
        /// </summary>
        [ByteField(0x20 * 1, 0x2)]
        public byte[] FirmwareVersionBytes { get; set; } = new byte[2] { 0, 0 };

        /// <summary>
        /// 机器byte[]
        /// 1: usa
        /// 2: sia
        /// 3: eur
        /// 4: aus
        /// 5: nz
        /// 6: asi
        /// 7: twn
        /// 8: rhs
        /// </summary>
        [ByteField(0x3b, 1)]
        public int? SaleArea { get; set; } = 0x1; //area

        #region WX获取开启的信息
        /// <summary>
        /// 数字频段
        /// </summary>
        public int? DigitalMode = 0x0;

        /// <summary>
        /// 模拟频段
        /// </summary>
        public int? AnalogMode = 0x0;
        #endregion

    }

}
