/*
 * Holds one scan list's settings: priority-channel modes with their combo-box option lists,
 * look-back, dropout and dwell times, and member channels. Most nullable values have a Name string
 * for display.
 */
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_Scan
    /// 是否可用：是  
    /// 数据库： GCPlus5/GC66PLUS_SCAN_ADAPTIVE
    /// </summary>
    public class H1_Scan
    {
        public string ScanListAlias { get; set; }

        public int? PriorityCHMode { get; set; }
        public string PriorityCHModeName { get; set; }
        /// <summary>
        /// PriorityList and BackPriorityList start as empty lists. DesignChannelList and
        /// ScanChannelList have no initializer and stay null until assigned, so check the latter
        /// two before enumerating them.
        /// </summary>
        public List<ComBoboxType> PriorityList { get; set; } = new List<ComBoboxType>();
        public int? PriorityOne { get; set; }
        public string PriorityOneName { get; set; }
        public int? PriorityTwo { get; set; }
        public string PriorityTwoName { get; set; }
        public int? BackPriority { get; set; }
        public string BackPriorityName { get; set; }
        public List<ComBoboxType> BackPriorityList { get; set; } = new List<ComBoboxType>();

        public int? DesignChannel { get; set; }
        public string DesignChannelName { get; set; }
        public List<ComBoboxType> DesignChannelList { get; set; }
        public int? LookBackTimeA { get; set; }
        public string LookBackTimeAName { get; set; }
        public int? LookBackTimeB { get; set; }
        public string LookBackTimeBName { get; set; }
        public int? DropoutDelayTime { get; set; }
        public string DropoutDelayTimeName { get; set; }
        public int? TXDwellTime { get; set; }
        public string TXDwellTimeName { get; set; }

        public List<int> ScanChannelList { get; set; }
        public string ScanChannelMembers { get; set; }
        /// <summary>
        /// The count is kept separately from ScanChannelList and the ScanChannelMembers text.
        /// Update all three together.
        /// </summary>
        public int? ScanChannelCount { get; set; }

        /// <summary>
        /// ScanSheetIndex is a nullable integer while Index is text, and neither is computed from
        /// the other.
        /// </summary>
        public int? ScanSheetIndex {  get; set; }
        public string Index {  get; set; }
        /// <summary>
        /// 越界错误提示
        /// </summary>
        public string? ErrorMsg { get; set; }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool IsEdit { get; set; }
    }
}
