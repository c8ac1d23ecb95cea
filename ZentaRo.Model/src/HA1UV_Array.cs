using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The option lists of the HA1UV sheet pages (Emer, DTMFList), untranslated: a stored value is
    /// the position of its option here, and the pages turn a chosen text back into that position
    /// by translating each entry. Each list matches the page's validator list in order.
    /// </summary>
    public static class HA1UV_Array
    {
        public static readonly List<string> AlarmTypeArray = new List<string> { "AlarmType_Siren", "AlarmType_Regular", "AlarmType_Silent", "AlarmType_Silent&w/Voice" };

        public static readonly List<string> AlarmModeArray = new List<string> { "AlarmMode_Alarm", "AlarmMode_Call", "AlarmMode_Alarm&Call" };

        public static readonly List<string> AlarmToneModeArray = new List<string> { "AlarmToneMode_CarrierWave", "AlarmToneMode_CTCSS_DCS" };

        /// <summary>"Infinite", then 5 to 75 in steps of 5.</summary>
        public static readonly List<string> AlarmCycleArray = new[] { "Infinite" }.Concat(Enumerable.Range(1, 15).Select(n => (n * 5).ToString())).ToList();

        /// <summary>Duration, interval and MIC time: 10 to 160 in steps of 10.</summary>
        public static readonly List<int> AlarmTimeArray = Enumerable.Range(1, 16).Select(n => n * 10).ToList();

        /// <summary>50 to 200 in steps of 10.</summary>
        public static readonly List<string> DTMFCodeLengthArray = Enumerable.Range(5, 16).Select(n => (n * 10).ToString()).ToList();

        public static readonly List<string> GroupCodeArray = new List<string> { "None", "A", "B", "C", "D", "*", "#" };
    }
}
