using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// One row of the FM channel sheet. Frequency is in MHz and starts at 400 until a value is
    /// assigned.
    /// </summary>
    public class HA1G_FM
    {
        /// <summary>
        /// 调频信道工作表序号
        /// </summary>
        public int FMSheetIndex { get; set; }

        /// <summary>
        /// 工作表名称
        /// </summary>
        public string FMSheetName { get; set; } = string.Empty;

        /// <summary>
        /// 序号
        /// </summary>
        public int FMNum { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool FMSheetStatus { get; set; }

        /// <summary>
        /// 频率，单位MHz
        /// </summary>
        public decimal Frequency { get; set; } = 400;
    }

    /// <summary>
    /// FMSheetCount and FMSheetList are public fields, not properties, so binders and CsvHelper
    /// mappings that only look at properties will not see them. The count starts at 1 while the
    /// list starts empty, so the two are not kept in step by this class.
    /// </summary>
    public class HA1G_FMList
    {
        /// <summary>
        /// 调频信道工作表工作表数量
        /// </summary>
        public int FMSheetCount = 1;
        /// <summary>
        /// 调频信道工作表集合
        /// </summary>
        public List<HA1G_FM> FMSheetList = new List<HA1G_FM>();
    }
}
