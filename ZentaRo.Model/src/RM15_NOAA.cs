using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// NOAA设置模型
    /// </summary>
    public class RM15_NOAA
    {
        /// <summary>
        /// 通道表索引
        /// </summary>
        public int Index;

        /// <summary>
        /// 频率
        /// </summary>
        public decimal Fre;

        /// <summary>
        /// 开关，false-关闭；true-开启
        /// </summary>
        public bool? Status { get; set; }

        /// <summary>
        /// 频率
        /// </summary>
        public string FreStr { get; set; }
    }
}
