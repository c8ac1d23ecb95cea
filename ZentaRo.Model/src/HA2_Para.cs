/*
 * Holds device identity and band limits with preset defaults, so a new instance already carries a
 * model string, a serial number, a firmware version and a 136 to 520 frequency span.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_Para
    {
        public string? HardwareVersion { get; set; }
        public string? SofawareVer { get; set; }
        public string? DataVer { get; set; }
        public string? HardwareVer { get; set; }
        public string MachineCode { get; set; } = "Mivazo HA2";
        public string? MachineCodeStr { get; set; } = "Mivazo HA2";
        public string SerialNumber { get; set; } = "1234567890123456";
        public string FirmwareVersion { get; set; } = "V1.0";
        public decimal? FrequencyStart { get; set; } = 136.0000M;
        public decimal? FrequencyEnd { get; set; } = 520.0000M;
        public int? RegionalMode { get; set; } = 0;
        public int? SaleArea { get; set; } = 1;
        /// <summary>
        /// DigitalMode and AnalogMode are public fields rather than properties, so code that
        /// enumerates only properties will not see them.
        /// </summary>
        public int? DigitalMode = 0;
        public int? AnalogMode = 0;
        public int? LMTVer { get; set; } = 0;
    }
}
