/*
 * Carries device identification and a default frequency range for a new instance, with no
 * behaviour of its own.
 */
namespace ZentaRo.Model.Spec
{
    public class RB48Plus_Info
    {
       /// <summary>
       /// These two, like DigitalMode and AnalogMode below, are fields rather than properties, so
       /// anything that reflects only over properties skips them.
       /// </summary>
       public string DataVer;
       public string SoftVer;
        public string FirmwareVersion { set; get; }
        public int? SaleArea { set; get; }
        /// <summary>
        /// 频率范围-开始
        /// </summary>
        public double? FrequencyStart { set; get; } = 462.5625;
        /// <summary>
        /// Nothing links each Str text to its number, so set both together, as the defaults do
        /// (462.5625 written as 462.56250).
        /// </summary>
        public string FrequencyStartStr { set; get; } = "462.56250";
        /// <summary>
        /// 频率范围-结束
        /// </summary>
        public double? FrequencyEnd { set; get; } = 467.7250;
        public string FrequencyEndStr { set; get; } = "467.72500";
        /// <summary>
        /// 机器型号
        /// </summary>
        public string MachineCode { set; get; } = "RB48 Plus";
        /// <summary>
        /// 数字模式
        /// </summary>
        public int? DigitalMode = 0;
        /// <summary>
        /// 模拟模式
        /// </summary>
        public int? AnalogMode = 0;
    }
}
