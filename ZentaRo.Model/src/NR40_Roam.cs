/*
 * Holds one roam list and its settings. Each bool has a Name string for display, and the member
 * channels are kept both as an int list and as a string.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class NR40_Roam
    {
        public string Index { get; set; }

        public int DataSheetIndex { get; set; }

        public string RoamListAlias { get; set; }

        /// <summary>
        /// RSSIThreshold defaults to -111, while RSSIThresholdName starts null.
        /// </summary>
        public int RSSIThreshold { get; set; } = -111;

        /// <summary>
        /// 界面用的
        /// </summary>
        public string RSSIThresholdName { get; set; }

        public bool ActiveSiteRoam { get; set; }

        public string ActiveSiteRoamName { get; set; }

        public bool ReturnToSelectedCH { get; set; }
        
        public string ReturnToSelectedCHName { get; set; }

        public bool FollowAllMasterSiteConfig { get; set; }
        
        public string FollowAllMasterSiteConfigName { get; set; }

        /// <summary>
        /// RoamCHCount is stored, not computed from RoadChList, so the two can drift apart.
        /// </summary>
        public int RoamCHCount { get; set; }

        public List<int> RoadChList { get; set; }
        
        public string RoamChListMembers { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; }

       

    }
}
