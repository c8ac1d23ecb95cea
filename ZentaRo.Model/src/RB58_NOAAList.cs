using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// NOAA参数集合
    /// </summary>
    public class RB58_NOAAList
    {
        /// <summary>
        /// 机器byte[]
        /// max = 256 * 16 / 4 = 1024
        /// 2字节(两个8bit)
        /// </summary>
        public int NOAASheetCount = 0x1;

        /// <summary>
        /// 多NOAA加载
        /// </summary>
        public List<RB58_NOAA> NOAASheetList = new List<RB58_NOAA>();
    }
}
