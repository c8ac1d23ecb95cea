using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// VFO扫描参数集合
    /// </summary>
    public class RB58_VFOScanList
    {
        /// <summary>
        /// 机器byte[]
        /// 扫描开启数量
        /// - 默认值为2
        /// - RB58只有1个，要不扫描会冲突
        /// 2字节(两个8bit)
        /// </summary>
        public int ScanSheetCount = 0x1;

        /// <summary>
        /// 多扫描加载
        /// </summary>
        public List<RB58_VFOScan> VFOScanSheetList = new List<RB58_VFOScan>();
    }
}
