using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The option lists of the RB58 channel sheets (Channel, VFOChannel, GroupCallChannel),
    /// untranslated: a stored value is the position of its option here, and the pages turn a
    /// chosen text back into that position. Each list matches the sheets' validator list in order.
    /// </summary>
    public static class RB58_Array
    {
        public static readonly List<string> BandWidthArray = new List<string> { "BandWidth_Narrow", "BandWidth_Wide" };

        /// <summary>Position 0 is Low; any later one is stored as power 2 (High).</summary>
        public static readonly List<string> LaunchPowerArray = new List<string> { "Low", "High" };

        public static readonly List<string> TailEliminationArray = new List<string> { "TailElimination_180", "TailElimination_120", "TailElimination_None" };

        /// <summary>"LaunchTime_Infinite", then 5 to 300 in steps of 5.</summary>
        public static readonly List<string> LaunchTimeArray = new[] { "LaunchTime_Infinite" }.Concat(Enumerable.Range(1, 60).Select(n => (n * 5).ToString())).ToList();

        public static readonly List<string> LaunchPermissionArray = new List<string> { "LaunchPermission_Always", "LaunchPermission_NotMatch", "LaunchPermission_Free", "LaunchPermission_OnlyReciver" };

        public static readonly List<string> Offline_ReversalArray = new List<string> { "OFF", "ReversalEnable", "OfflineEnable" };

        public static readonly List<int> ScrambleArray = new List<int> { 2800, 3000, 3100, 3200, 3290, 3300, 3380, 3400 };
    }
}
