/*
 * Holds device-wide parameters: version strings, digital and analog work modes, two start/end
 * frequency ranges, identity strings and two integer size values. It has no methods.
 */
namespace ZentaRo.Model.Spec
{
    public class SYVENEX_Para
    {
        public string DataVer;

        public string SoftVer;

        /// <summary>
        /// 数字工作模式 1.双频对讲机 2.双频手台
        /// </summary>
        public int? DigitalMode = 0;

        /// <summary>
        /// 模拟工作模式 1.双频对讲机 2.双频手台
        /// </summary>
        public int? AnalogMode = 0;

        /// <summary>
        /// Both ranges are nullable, so either can be left unset.
        /// </summary>
        public decimal? FrequencyStart { get; set; }
        public decimal? FrequencyEnd { get; set; }
        public decimal? FrequencyStart1 { get; set; }
        public decimal? FrequencyEnd1 { get; set; }
        public string MachineCode { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public int? SaleArea { get; set; }
        /// <summary>
        /// AllLength and TunerDataOff are non-nullable ints, so they start at 0.
        /// </summary>
        public int AllLength { get; set; }
        public int TunerDataOff { get; set; }
    }
}
