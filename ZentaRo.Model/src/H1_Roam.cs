/*
 * Holds one roam list entry: its indexes, alias, RSSI threshold, three switches and member
 * channels. Most values have a string companion for display.
 */
namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_Charging
    /// 是否可用：是  
    /// 数据库： GCPlus5/GC66PLUS_ROAM
    /// </summary>
    public class H1_Roam
    {
        /// <summary>
        /// Index is text and DataSheetIndex is an integer. Neither is derived from the other.
        /// </summary>
        public string Index { get; set; }
        public int DataSheetIndex { get; set; }
        public string RoamListAlias { get; set; }

        /// <summary>
        /// Defaults to -111 rather than zero.
        /// </summary>
        public int RSSIThreshold { get; set; } = -111;
        public string RSSIThresholdName { get; set; }
        public bool ActiveSiteRoam { get; set; }
        public string ActiveSiteRoamName { get; set; }
        public bool ReturnToSelectedCH { get; set; }
        public string ReturnToSelectedCHName { get; set; }
        public bool FollowAllMasterSiteConfig { get; set; }
        public string FollowAllMasterSiteConfigName { get; set; }
        /// <summary>
        /// RoamCHCount is stored apart from RoadChList and RoamChListMembers, so nothing here ties
        /// the count to the list length.
        /// </summary>
        public int RoamCHCount { get; set; }
        public List<int> RoadChList { get; set; }
        public string RoamChListMembers { get; set; }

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
