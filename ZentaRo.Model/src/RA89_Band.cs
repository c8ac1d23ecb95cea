using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 整体频段范围，仅适用于自定义频段范围情况；
    /// 提供一个类表示当前设备支持的三个频段范围，每个元素包含 Rx/Tx 的上下限；
    /// Excel 中的“整体频段”被解释为设备频道可用的合法范围；
    /// 实际频点的解析需要与频道参数（如带宽、功率等）结合使用.
    /// </summary>
    public class RA89_Band
    {
        /// <summary>
        /// 使用 List 以便兼容 Microsoft Excel：支持行-列映射和表格结构，便于与 Excel 文件之间的数据交换。
        /// 起始尺寸为3，配合<see cref="RA89_BandRange"/>对象[频段上下界必填][频段个数必须为3]，用于适配 Excel 第一行预设表头的约定。
        /// </summary>
        public List<RA89_BandRange> BandRanges { get; set; } = new List<RA89_BandRange>
        {
            new RA89_BandRange(),
            new RA89_BandRange(),
            new RA89_BandRange()
        };
    }
}
