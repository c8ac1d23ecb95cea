using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RM15
{
    /// <summary>
    /// User-defined data structure for the zone group function
    /// </summary>
    public class RM15_Zone
    {
        /// <summary>
        /// Zone number
        /// </summary>
        public int ZoneIndex { get; set; }
        /// <summary>
        /// number of channels
        /// </summary>
        public int ZoneNum { get; set; }
        /// <summary>
        /// name
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// current channel
        /// </summary>
        public int? ZoneCh_Num { get; set; }
        /// <summary>
        /// Channel number list
        /// </summary>
        public List<int> Zone_ChannelNumList { get; set; }
        /// <summary>
        /// channel name
        /// </summary>
        public List<string> Zone_ChannelAliasList { get; set; }
        /// <summary>
        /// Whether editing is allowed
        /// </summary>
        public bool IsEdit {  get; set; }
    }
}
