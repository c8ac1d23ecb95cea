using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 区域信息
    /// </summary>
    public class HA1G_Zone
    {
        /// <summary>
        /// 区域序号
        /// </summary>
        public int? AreaSheetIndex { get; set; } = 0;

        /// <summary>
        /// 区域名称
        /// </summary>
        public string? AreaSheetName { get; set; }

        /// <summary>
        /// Public field rather than a property, unlike the neighbouring members, so property-based
        /// binding and CSV mapping skip it.
        /// </summary>
        public bool AreaSheeStatus = false;

        /// <summary>
        /// 区域序列号
        /// </summary>
        public string? AreaIndex { get; set; }

        /// <summary>
        /// 区域号
        /// </summary>
        public int? AreaNum { get; set; }

        /// <summary>
        /// 信道数
        /// </summary>
        public int? AreaChannelCount { get; set; }

        /// <summary>
        /// 信道序号列表
        /// </summary>
        public List<int> AreaChannelList = new List<int>();

        /// <summary>
        /// 信道序号
        /// </summary>
        public string? AreaChannels { get; set; }

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public  string? ErrorMessage { get; set; }
    }
}
