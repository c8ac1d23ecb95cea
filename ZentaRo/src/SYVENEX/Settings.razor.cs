/*
 * Code-behind for a Blazor settings page that fills the option lists its dropdowns bind to. The
 * lists are built in OnInitializedAsync, where each entry pairs a label with the Id the control
 * stores. Table and the computed IsB5 flag both read the same SYVENEXCps.SYVENEX_Table hashtable.
 * IsB5 changes one list's length at init, and injected services are only declared here.
 */
using System.Collections;
using BlazorComponent;
using CpsHelper.Spec;
using BlazorDatasheet.DataStructures.Geometry;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using TK = ZentaRo.Pages.Language;

namespace ZentaRo.Pages.SYVENEX
{
    /// <summary>
    /// The settings of SYVENEX and B5 (SYVENEX_SettingsData). SYVENEXCps reads and writes other
    /// fields for a B5: the page shows those (VOX and channel lock, voice broadcast, tail
    /// elimination, passwords) and hides the SYVENEX-only ones.
    /// </summary>
    public partial class Settings
    {
        /// <summary>
        /// Both Table and IsB5 read SYVENEXCps.SYVENEX_Table, so they always see the same
        /// hashtable.
        /// </summary>
        protected override Hashtable Table => SYVENEXCps.SYVENEX_Table;

        protected override string Key => "SYVENEX_SettingsData";

        /// <summary>
        /// This is a pattern match against a string constant, so a missing key, a null value or a
        /// non-string value gives false rather than an exception. It is re-read each time it is
        /// used, but ThresholdVoxList only checks it once, during initialization.
        /// </summary>
        private bool IsB5 => Table["CurrentRadioType"] is "MateTalk B5";

        #region router
        #endregion

        #region DI

        [Inject]
        private UtilService UtilSer { get; set; } = null!;

        [Inject]
        private AvaloniaFileService FileService { get; set; } = null!;

        [Inject]
        private IPopupService PopupService { get; set; } = null!;

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;

        [Inject]
        private NavigationManager NavMan { get; set; } = null!;

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = null!;

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = null!;

        #endregion

        #region 不需要改变的字段

        private List<ComBoboxType> PowerOnChannelList { get; set; } = new();

        private List<ComBoboxType> NoAAChannelList { get; set; } = new();

        private List<ComBoboxType> SingleToneSignalList { get; set; } = new();

        /// <summary>
        /// This starts as null!, not an empty list, so it must not be read before
        /// OnInitializedAsync assigns it.
        /// </summary>
        private List<ComBoboxType> CallToneList { get; set; } = null!;

        List<ComBoboxType> LanguageList = new()
        {
            new(){Name="英语",Id=0},
            new(){Name="中文", Id=1},
        };
        List<int> SquelchLevelList = new()
        {
            0,1,2,3,4,5,6,7,8,9
        };
        List<ComBoboxType> SaveRecordWayList = new()
        {
            new(){Name="首条",Id=0},
            new(){Name="末条", Id=1},
        };

        List<ComBoboxType> ThresholdVoxList = new();
        /// <summary>
        /// Entries built with nameof store the resource key name, not translated text. Id 0 is off,
        /// and Ids 1 to 3 carry fixed labels.
        /// </summary>
        List<ComBoboxType> BatteryModeList = new()
        {
            new(){Name=nameof(TK.ValueType_Close),Id=0},
            new(){Name="1(1:1)", Id=1},
            new(){Name="2(1:2)", Id=2},
            new(){Name="3(1:4)", Id=3},
        };
        /// <summary>
        /// Id n is labelled 10 + 5n, so Id 0 gives "10" and Id 14 gives "80". The labels carry no
        /// unit.
        /// </summary>
        List<ComBoboxType> BatteryDelayTimeList = new()
        {
            new(){Name="10",Id=0},
            new(){Name="15", Id=1},
            new(){Name="20", Id=2},
            new(){Name="25", Id=3},
            new(){Name="30", Id=4},
            new(){Name="35", Id=5},
            new(){Name="40", Id=6},
            new(){Name="45", Id=7},
            new(){Name="50", Id=8},
            new(){Name="55", Id=9},
            new(){Name="60", Id=10},
            new(){Name="65", Id=11},
            new(){Name="70", Id=12},
            new(){Name="75", Id=13},
            new(){Name="80", Id=14},
        };
        /// <summary>
        /// Id 0 and Id 5 hold the translatable off and on key names, and the timed steps sit
        /// between them.
        /// </summary>
        List<ComBoboxType> BacklightTimeList = new()
        {
            new(){Name=nameof(TK.BacklightTime_Close),Id=0},
            new(){Name="10s",Id=1},
            new(){Name="15s",Id=2},
            new(){Name="20s",Id=3},
            new(){Name="30s",Id=4},
            new(){Name=nameof(TK.BacklightTime_Open),Id=5},
        };
        /// <summary>
        /// Ids 5, 32 and 33 are not contiguous, so a selection's Id is the stored value and not its
        /// list position. The short-press list below has the same entries.
        /// </summary>
        List<ComBoboxType> Custom_LongList { get; set; } = new()
        {
            new(){Name="喇叭震动排水", Id=5},
            new(){Name="Tk_InverseFreq/Talkaround", Id=32},
            new(){Name="SingleTone", Id=33}
        };
        List<ComBoboxType> Custom_ShortList { get; set; } = new()
        {
            new(){Name="喇叭震动排水", Id=5},
            new(){Name="Tk_InverseFreq/Talkaround", Id=32},
            new(){Name="SingleTone", Id=33}
        };
        List<ComBoboxType> VolumeList = new()
        {
            new(){Name=nameof(TK.ValueType_Close),Id=0},
            new(){Name="1",Id=1},
            new(){Name="2", Id=2},
            new(){Name="3", Id=3},
            new(){Name="4", Id=4},
            new(){Name="5", Id=5},
            new(){Name="6", Id=6},
            new(){Name="7", Id=7},
            new(){Name="8", Id=8},
        };
        /// <summary>
        /// The Ids start at 1, so a stored value of 0 matches no entry here.
        /// </summary>
        List<ComBoboxType> DelayTime_VoxList = new()
        {
            new(){Name="500ms",Id=1},
            new(){Name="1000ms", Id=2},
            new(){Name="1500ms", Id=3},
            new(){Name="2000ms", Id=4},
            new(){Name="2500ms", Id=5},
            new(){Name="3000ms", Id=6},

        };
        List<ComBoboxType> AlarmTypeList = new()
        {
            new(){Name=nameof(TK.AlarmMode_Local),Id=0},
            new(){Name=nameof(TK.AlarmMode_Distant), Id=1}
        };

        List<ComBoboxType> MICList = new();

        public List<ComBoboxType> SPKList = new();

        List<ComBoboxType> BLBrightnessList { get; set; } = new();

        #endregion

        #region IRules

        IEnumerable<Func<int?, StringBoolean>> CallToneIndexRules { get; set; }

        IEnumerable<Func<int?, StringBoolean>> ChannelIndexRules { get; set; }

        IEnumerable<Func<int?, StringBoolean>> WxChannelRules { get; set; }

        IEnumerable<Func<int?, StringBoolean>> Threshold_VoxRules { get; set; }

        #endregion

        #region method

        /// <summary>
        /// Every list is rebuilt or cleared before it is filled, so running this again does not
        /// duplicate entries. The base call runs only after all lists exist.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            PowerOnChannelList.Clear();
            // This gives 30 entries with Ids 0 to 29, shown one-based. For example, Id 0 is
            // labelled with the translated "Channel" text followed by 1.
            for (int i = 0; i < 30; i++)
            {
                PowerOnChannelList.Add(new()
                {
                    Name = $"{T("Channel")}{i + 1}",
                    Id = i
                });
            }

            NoAAChannelList.Clear();
            // This gives 11 entries with Ids 0 to 10, labelled NOAA1 to NOAA11.
            for (int i = 0; i < 11; i++)
            {
                NoAAChannelList.Add(new()
                {
                    Name = $"NOAA{i + 1}",
                    Id = i
                });
            }

            CallToneList = new();
            for (int i = 0; i < 10; i++)
            {
                CallToneList.Add(new()
                {
                    Name = $"{i + 1}",
                    Id = i
                });
            }

            // This close label is translated here because the markup shows Threshold_Vox names
            // without T. Id 0 means off and 1 to 3 are levels (B5: 1 to 9).
            ThresholdVoxList = new()
            {
                new(){Name=T("ValueType_Close"),Id=0}
            };
            // The upper bound is chosen once here. A B5 gets Ids 1 to 9 and any other type gets 1
            // to 3, so the list has 10 or 4 entries counting the off entry. The list is not
            // rebuilt if the radio type changes later.
            for (int i = 1; i <= (IsB5 ? 9 : 3); i++)
            {
                ThresholdVoxList.Add(new()
                {
                    Name = $"{i}",
                    Id = i
                });
            }
            SingleToneSignalList = new()
            {
                new(){Name="1000Hz",Id=0},
            new(){Name="1450Hz",Id=1},
            new(){Name="1750Hz",Id=2},
            new(){Name="2100Hz",Id=3},
            };

            MICList = new();
            // This gives five entries with Ids 0 to 4, shown as 1 to 5.
            for (int i = 0; i < 5; i++)
            {
                MICList.Add(new()
                {
                    Name = $"{i + 1}",
                    Id = i
                });
            }

            SPKList = new();
            // The bound is inclusive, so this gives 17 entries. Id i is labelled i + 16 dB, so Id
            // 0 shows "16db" and Id 16 shows "32db".
            for (int i = 0; i <= 16; i++)
            {
                SPKList.Add(new()
                {
                    Name = $"{i + 16}db",
                    Id = i
                });
            }

            BLBrightnessList = new();
            // Unlike most lists here, the Ids start at 1 and equal their labels, 1 to 5, so a
            // stored 0 has no matching entry.
            for (int i = 1; i <=5; i++)
            {
                BLBrightnessList.Add(new()
                {
                    Name = $"{i}",
                    Id = i
                });
            }


            return base.OnInitializedAsync();
        }

        #endregion
    }
}
