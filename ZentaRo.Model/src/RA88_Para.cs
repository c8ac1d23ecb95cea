using System;
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    // Radio Features Parameters
    public class RA88_Para
    {
        /// <summary>
        /// DataVer and SoftVer are fields with no initializer, so they stay null until assigned.
        /// </summary>
        public String DataVer;
        public String SoftVer;
        // 对应 Excel 列名 "AllLen"
        public int? AllLen { get; set; }
        // 对应 Excel 列名 "TunerDataOff"
        public int? TunerDataOff { get; set; }
        // 对应 Excel 列名 "DigitalMode"
        public int? DigitalMode = 0;
        // 对应 Excel 列名 "AnalogMode"
        public int? AnalogMode = 0;
        // 对应 Excel 列名 "FrequencyStart"
        public decimal? FrequencyStart { get; set; }
        // 对应 Excel 列名 "FrequencyEnd"
        public decimal? FrequencyEnd { get; set; }
        // 对应 Excel 列名 "MachineCode"
        public string MachineCode { get; set; }
        // 对应 Excel 列名 "SerialNumber"
        public string SerialNumber { get; set; }
        // 对应 Excel 列名 "FirmwareVersion"
        public string FirmwareVersion { get; set; }
        // 对应 Excel 列名 "SaleArea"
        public int? SaleArea { get; set; }
    }
}
