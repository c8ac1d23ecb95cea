/*
 * Holds one scan list: priority channel choices, look-back and delay times, and the scanned
 * channels. Each setting is stored as a nullable int beside a display string.
 */
using System.Collections.Generic;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    public class NR40_Scan
    {
        public string ScanListAlias { get; set; }
        
        public int? PriorityCHMode { get; set; }

        public string PriorityCHModeName { get; set; }

        public int? PriorityOne { get; set; }

        public string PriorityOneName { get; set; }

        public int? PriorityTwo { get; set; }

        public string PriorityTwoName { get; set; }

        public int? BackPriority { get; set; }

        public string BackPriorityName { get; set; }

        public int? DesignChannel { get; set; }

        public string DesignChannelName { get; set; }

        /// <summary>
        /// PriorityList and BackPriorityList are created empty for each instance. DesignChannelList
        /// and ScanChannelList start null and must be assigned before use.
        /// </summary>
        public List<ComBoboxType> PriorityList { get; set; }= new List<ComBoboxType>();

        public List<ComBoboxType> BackPriorityList { get; set; }= new List<ComBoboxType>();

        public List<ComBoboxType> DesignChannelList { get; set; }

        public  int? LookBackTimeA { get; set; }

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
        /// ScanChannelCount is kept as its own value and is not derived from ScanChannelList. Code
        /// that edits the list must also update the count and ScanChannelMembers.
        /// </summary>
        public int? ScanChannelCount { get; set; }

        public int? ScanSheetIndex { get; set; }

        public string Index { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; }
    }
}
