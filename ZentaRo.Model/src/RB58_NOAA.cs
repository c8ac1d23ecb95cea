using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// NOAA
    /// </summary>
    [ByteModel(0, byteOverallLen, 0, 2, 0x1A, 0x16, 0xC)]
    public class RB58_NOAA
    {
        /// <summary>
        /// NOAA全部长度
        /// </summary>
        public const int byteOverallLen = 0x122;

        /// <summary>
        /// 气象预报频道开启标记
        /// 值等于4的时候才会写值
        /// </summary>
        public int WeatherMonitoring = 0x0;      //WeatherMonitoring = 4

        /// <summary>
        /// 机器byte[]
        /// 当前NOAA的序号
        /// 2字节(两个8bit)
        /// </summary>
        [ByteField(true, 2, 2, 0xc)]
        public int NOAASheetIndex { get; set; }

        /// <summary>
        /// 机器byte[]
        /// NOAA当前普道布置数量
        /// 1字节(8bit)
        /// </summary>
        public int? NOAANum { get; set; }    //WX专用版本、bit

        /// <summary>
        /// 机器byte[]
        /// Mhz
        /// 4个字节(32位)
        /// </summary>
        [ByteField(0xe, 4)]
        public double Frequency { get; set; }    //WX专用版本、bit

        /// <summary>
        /// 机器byte[]
        /// </summary>
        [ByteField(0, 0xE, EncodingType.UTF8)]
        public string NOAASheetName { get; set; } = string.Empty;                    //WX专用版本、bit

    }

}
