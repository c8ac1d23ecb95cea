namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Device-level parameters. FrequencyStart and FrequencyEnd default to 400 and 480 MHz, and the
    /// string defaults fill the identity fields until real values are read. DigitalMode and
    /// AnalogMode are public fields, not properties, so property-based mapping such as CsvHelper
    /// auto-mapping skips them.
    /// </summary>
    public class HA1G_Para
    {
        /// <summary>
        /// 数据版本
        /// </summary>
        public string DataVer { get; set; }

        /// <summary>
        /// 当前读取的数据版本
        /// </summary>
        public int CurrentDataVer { get; set; }

        /// <summary>
        /// 频率起始
        /// </summary>
        public decimal? FrequencyStart { get; set; } = 400.0000M;

        /// <summary>
        /// 频率终止
        /// </summary>
        public decimal? FrequencyEnd { get; set; } = 480.0000M;

        /// <summary>
        /// 机器码
        /// </summary>
        public string MachineCode { get; set; } = "HA1UV-0000000000000000000-PCB-10";

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber { get; set; } = "1234567890123456";

        /// <summary>
        /// 固件版本
        /// </summary>
        public string FirmwareVersion { get; set; } = "V1.0";

        /// <summary>
        /// 软件版本
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// 频率模式,VHF(136—174MHz)/UHF(400—470MHz)
        /// </summary>
        public int? RegionalMode { get; set; } = 0;

        /// <summary>
        /// 销售区域
        /// </summary>
        public int? SaleArea { get; set; } = 1;

        /// <summary>
        /// 全数字：0、混合编码解码：1、长距离编码解码：2
        /// </summary>
        public int? DigitalMode = 0;

        /// <summary>
        /// 模拟模式
        /// </summary>
        public int? AnalogMode = 0;

        /// <summary>
        /// 开关展频
        /// </summary>
        public bool SpreadSpectrumMode { get; set; } = false;

    }
}
