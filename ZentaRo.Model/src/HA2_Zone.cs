/*
 * Holds one zone sheet row: its index, name, channel count, channel list and channel text, plus
 * edit and error state.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_Zone
    {
        public int? AreaSheetIndex { get; set; } = 0;
        public bool AreaSheeStatus;
        public string AreaIndex { get; set; }
        public int? AreaNum { get; set; }
        public string? AreaSheetName { get; set; }
        public int? AreaChannelCount { get; set; }
        /// <summary>
        /// AreaChannelList is a public field, and AreaChannelCount is not derived from it.
        /// </summary>
        public List<int> AreaChannelList = [];
        public string? AreaChannels { get; set; }
        public bool IsEdit { get; set; }
        public string? ErrorMessage { get; set; }
    }
}
