using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// One row of the NOAA channel sheet. Frequency is in MHz and has no default, so it is 0 until
    /// set.
    /// </summary>
    public class HA1G_NOAA
    {
        /// <summary>
        /// NOAA信道工作表序号
        /// </summary>
        public int NOAASheetIndex { get; set; }

        /// <summary>
        /// 工作表名称
        /// </summary>
        public string NOAASheetName { get; set; } = string.Empty;

        /// <summary>
        /// 序号
        /// </summary>
        public int NOAANum { get; set; }

        /// <summary>
        /// 频率，单位MHz
        /// </summary>
        public decimal Frequency { get; set; }
    }

    /// <summary>
    /// The count starts at 1 while the list starts empty, and both are public fields rather than
    /// properties. Nothing here keeps NOAASheetCount equal to NOAASheetList.Count.
    /// </summary>
    public class HA1G_NOAAList
    {
        /// <summary>
        /// NOAA信道工作表工作表数量
        /// </summary>
        public int NOAASheetCount = 1;
        /// <summary>
        /// NOAA信道工作表集合
        /// </summary>
        public List<HA1G_NOAA> NOAASheetList = new List<HA1G_NOAA>();
    }

}
