/*
 * Describes one zone sheet whose channels appear as a count, an int list and a string, none
 * derived from the others.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_Zone
    {
        public string ZoneIndex { get; set; }
        public int ZoneSheetIndex { get; set; }
        public string ZoneSheetName { get; set; } = string.Empty;
        /// <summary>
        /// 表的状态
        /// </summary>
        public bool ZoneSheeStatus { get; set; }
        public int ZoneChannelCount { get; set; }
        public List<int> ZoneChannelList { get; set; } = new List<int>();
        public string ZoneChannels { get; set; }
        public bool IsEdit { get; set; }
        /// <summary>
        /// ErrorMessage starts as an empty string here, not null.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
    }
}
