using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The option lists of the HA1G sheet pages (Channel, Emer, DTMFList), untranslated: a stored
    /// value is the position of its option here, and the pages turn a chosen text back into that
    /// position by translating each entry. Each list matches the page's validator list in order.
    /// </summary>
    public static class HA1G_Array
    {
        public static readonly List<decimal> BandWidthArray = new List<decimal> { 12.5m, 25m };

        public static readonly List<string> LaunchPowerArray = new List<string> { "Low", "Middle", "High" };

        public static readonly List<string> TailEliminationArray = new List<string> { "TailElimination_180", "TailElimination_120", "TailElimination_None" };

        /// <summary>"ValueType_Close", then "n(tone)" for the analog tones and the digital codes, normal then inverted.</summary>
        public static readonly List<string> ValueIndexArray = new[] { "ValueType_Close" }.Concat(new[]
        {
            "67", "69.3", "71.9", "74.4", "77", "79.7", "82.5", "85.4", "88.5", "91.5", "94.8", "97.4", "100",
            "103.5", "107.2", "110.9", "114.8", "118.8", "123", "127.3", "131.8", "136.5", "141.3", "146.2",
            "151.4", "156.7", "159.8", "162.2", "165.5", "167.9", "171.3", "173.8", "177.3", "179.9", "183.5",
            "186.2", "189.9", "192.8", "196.6", "199.5", "203.5", "206.5", "210.7", "218.1", "225.7", "229.1",
            "233.6", "241.8", "250.3", "254.1"
        }.Concat(new[] { "N", "I" }.SelectMany(suffix => new[]
        {
            "023", "025", "026", "031", "032", "036", "043", "047", "051", "053", "054", "065", "071", "072",
            "073", "074", "114", "115", "116", "122", "125", "131", "132", "134", "143", "145", "152", "155",
            "156", "162", "165", "172", "174", "205", "212", "223", "225", "226", "243", "244", "245", "246",
            "251", "252", "255", "261", "263", "265", "266", "271", "274", "306", "311", "315", "325", "331",
            "332", "343", "346", "351", "356", "364", "365", "371", "411", "412", "413", "423", "431", "432",
            "445", "446", "452", "454", "455", "462", "464", "465", "466", "503", "506", "516", "523", "526",
            "532", "546", "565", "606", "612", "624", "627", "631", "632", "645", "654", "662", "664", "703",
            "712", "723", "731", "732", "734", "743", "754"
        }.Select(code => $"D{code}{suffix}"))).Select((tone, i) => $"{i + 1}({tone})")).ToList();

        public static readonly List<string> SquelchLevelArray = new[] { "AlwaysOpen" }.Concat(Enumerable.Range(1, 9).Select(l => l.ToString())).ToList();

        /// <summary>"LaunchTime_Infinite", then 5 to 180 in steps of 5.</summary>
        public static readonly List<string> LaunchTimeArray = new[] { "LaunchTime_Infinite" }.Concat(Enumerable.Range(1, 36).Select(n => (n * 5).ToString())).ToList();

        public static readonly List<string> LaunchPermissionArray = new List<string> { "LaunchPermission_Always", "LaunchPermission_Match", "LaunchPermission_Free", "LaunchPermission_OnlyReciver" };

        public static readonly List<string> Offline_ReversalArray = new List<string> { "Close", "ReversalEnable", "OfflineEnable" };

        public static readonly List<string> Auto_ScanArray = new List<string> { "Close", "Auto_Scan" };

        public static readonly List<string> AlarmTypeArray = new List<string> { "AlarmType_Siren", "AlarmType_Regular", "AlarmType_Silent", "AlarmType_Silent&w/Voice" };

        public static readonly List<string> AlarmModeArray = new List<string> { "AlarmMode_Alarm", "AlarmMode_Call", "AlarmMode_Alarm&Call" };

        public static readonly List<string> AlarmToneModeArray = new List<string> { "AlarmToneMode_CarrierWave", "AlarmToneMode_CTCSS_DCS" };

        /// <summary>"Infinite", then 5 to 75 in steps of 5.</summary>
        public static readonly List<string> AlarmCycleArray = new[] { "Infinite" }.Concat(Enumerable.Range(1, 15).Select(n => (n * 5).ToString())).ToList();

        /// <summary>Duration, interval and MIC time: 10 to 160 in steps of 10.</summary>
        public static readonly List<int> AlarmTimeArray = Enumerable.Range(1, 16).Select(n => n * 10).ToList();

        /// <summary>30 to 200 in steps of 10.</summary>
        public static readonly List<string> DTMFCodeLengthArray = Enumerable.Range(3, 18).Select(n => (n * 10).ToString()).ToList();

        public static readonly List<string> GroupCodeArray = new List<string> { "None", "A", "B", "C", "D", "*", "#" };
    }
}
