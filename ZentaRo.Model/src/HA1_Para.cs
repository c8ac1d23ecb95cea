/*
 * Holds device parameters, all nullable; DigitalMode and AnalogMode are fields starting at 0,
 * while the rest are properties starting null.
 */
using CsvHelper.Configuration.Attributes;

namespace ZentaRo.Model.Spec
{
    public class HA1_Para
    {

        public decimal? FrequencyStart {  get; set; }
        public decimal? FrequencyEnd { get; set; }
        public string MachineCode { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public int? DigitalMode = 0;
        public int? AnalogMode = 0;
        public int? SaleArea { get; set; }

    }
}
