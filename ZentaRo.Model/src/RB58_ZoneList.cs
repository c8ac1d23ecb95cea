/*
 * Holds a list of RB58_Zone entries alongside a separately stored zone count.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 区域参数集合
    /// </summary>
    public class RB58_ZoneList
    {
        /// <summary>
        /// Starts at one even while ZoneSheetList is empty; nothing here keeps the two in step.
        /// </summary>
        public int ZoneSheetCount = 0x1;

        public List<RB58_Zone> ZoneSheetList = new List<RB58_Zone>();
    }
}
