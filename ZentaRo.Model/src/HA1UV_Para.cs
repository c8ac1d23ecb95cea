/*
 * Holds device-wide identity and range values with fixed defaults, such as a frequency span from
 * 136 to 480.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1UV_Para
    {
        public decimal? FrequencyStart { get; set; } = 136M;
        public decimal? FrequencyEnd { get; set; } = 480M;
        public string MachineCode { get; set; } = "HA1UV-0000000000000000000-PCB-10";
        /// <summary>
        /// This default matches MachineCode up to its first hyphen; neither value is derived from
        /// the other.
        /// </summary>
        public string MachineCodeStr { get; set; } = "HA1UV";
        public string SerialNumber { get; set; } = "1234567890123456";
        public string FirmwareVersion { get; set; } = "V1.0";
        public string SofawareVer { get; set; }
        public int? RegionalMode { get; set; } = 0;
        public int? SaleArea { get; set; } = 1;
        /// <summary>
        /// DigitalMode and AnalogMode are fields, unlike the properties around them.
        /// </summary>
        public int? DigitalMode = 0;
        public int? AnalogMode = 0;
        public string DataVer { get; set; }
        public int CurrentDataVer { get; set; }

    }
}
