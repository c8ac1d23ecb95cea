using System.Text.RegularExpressions;
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using Masa.Blazor;
using Mxl.Web.Global;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// The fields, option lists and handlers the Settings view (Settings.razor.cs) binds to. The
    /// values follow what HA1UVCps reads and writes: zone 4095 stands for all zones, the specified
    /// channel is a ChannelSheetIndex and the frequency step is stored in hertz.
    /// </summary>
    public partial class Settings : ProComponentBase
    {
        /// <summary>
        /// Snackbars from ShowMsgInfo go through this service.
        /// </summary>
        [Inject] IPopupService PopupService { get; set; }
        #region Parameters
        // Whether the read and power-on passwords are shown as plain text.
        private bool show1 = false;
        private bool show3 = false;
        /// <summary>
        /// Rules is assigned in OnInitializedAsync. The null! only keeps the nullable warning quiet
        /// until then. An empty string passes both rules, and the first rule also accepts
        /// whitespace. A null value fails both.
        /// </summary>
        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; } = null!;
        /// <summary>
        /// The call tone list is filled in OnInitializedAsync. Ids run 0 to 9 and are shown as 1 to
        /// 10.
        /// </summary>
        private List<ComBoboxType> CallToneList = new List<ComBoboxType>();
        /// <summary>
        /// The Id of each step is its size in hertz, the value the radio stores (2500 by default).
        /// </summary>
        private List<ComBoboxType> FreStepList = new List<ComBoboxType>
        {
            new ComBoboxType{ Name = "2.5KHz", Id = 2500},
            new ComBoboxType{ Name = "5KHz", Id = 5000},
            new ComBoboxType{ Name = "6.25KHz", Id = 6250},
            new ComBoboxType{ Name = "10KHz", Id = 10000},
            new ComBoboxType{ Name = "12.5KHz", Id = 12500},
            new ComBoboxType{ Name = "25KHz", Id = 25000},
            new ComBoboxType{ Name = "50KHz", Id = 50000},
        };
        /// <summary>
        /// Id 0 is the close entry. The three ratios use Ids 1 to 3, so "1:4" is stored as 3, not
        /// 4.
        /// </summary>
        private List<ComBoboxType> BatteryModeList = new List<ComBoboxType> {
             new ComBoboxType{ Name = Language.ValueType_Close, Id=0},
             new ComBoboxType{ Name = "1:1", Id=1 },
             new ComBoboxType{ Name = "1:2", Id=2},
             new ComBoboxType{ Name = "1:4", Id=3}
        };
        /// <summary>
        /// These lists start empty and are refilled by OnInitializedAsync. Each is cleared first,
        /// so a second initialization does not double its entries.
        /// </summary>
        private List<ComBoboxType> BatteryDelayTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> MenuExitDelayTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> BacklightBrightnessList = new List<ComBoboxType>();
        private List<ComBoboxType> DelayTime_VoxList = new List<ComBoboxType>();
        private List<ComBoboxType> Threshold_VoxList = new List<ComBoboxType>();
        private List<SpecifyZoneType> SpecifyZoneList = new List<SpecifyZoneType>();
        private List<ComBoboxType> SpecifyChannelAList = new List<ComBoboxType>();
        private List<ComBoboxType> SpecifyChannelBList = new List<ComBoboxType>();
        private List<ComBoboxType> NOAAList = new List<ComBoboxType>();
        private List<ComBoboxType> MICList = new List<ComBoboxType>
        {
            new ComBoboxType{ Name = Language.MIC_Low, Id=0},
            new ComBoboxType{ Name = Language.MIC_Normal, Id=1 },
            new ComBoboxType{ Name = Language.MIC_Strengthen, Id=2},
        };
        private List<ComBoboxType> StunModeList = new List<ComBoboxType>
        {
            new ComBoboxType{ Name = Language.StunMode_StunWakeUp, Id=0},
            new ComBoboxType{ Name = Language.StunMode_StunTx, Id=1 },
            new ComBoboxType{ Name = Language.StunMode_StunRx, Id=2},
        };
        /// <summary>
        /// Id 0 keeps the backlight open. Ids 1 to 15 are positions in this table, not seconds, so
        /// Id 7 means one minute.
        /// </summary>
        private List<ComBoboxType> BacklightTimeList = new List<ComBoboxType>
        {
            new ComBoboxType{ Name = Language.BacklightTime_Open, Id=0},
            new ComBoboxType{ Name = "5s", Id = 1},
            new ComBoboxType{ Name = "10s", Id = 2},
            new ComBoboxType{ Name = "15s", Id = 3},
            new ComBoboxType{ Name = "20s", Id = 4},
            new ComBoboxType{ Name = "25s", Id = 5},
            new ComBoboxType{ Name = "30s", Id = 6},
            new ComBoboxType{ Name = "1min", Id = 7},
            new ComBoboxType{ Name = "2min", Id = 8},
            new ComBoboxType{ Name = "3min", Id = 9},
            new ComBoboxType{ Name = "4min", Id = 10},
            new ComBoboxType{ Name = "5min", Id = 11},
            new ComBoboxType{ Name = "15min", Id = 12},
            new ComBoboxType{ Name = "30min", Id = 13},
            new ComBoboxType{ Name = "45min", Id = 14},
            new ComBoboxType{ Name = "1h", Id = 15},
        };
        private List<ComBoboxType> SkList1 = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.Tk_NoSet, Id=0},
            new ComBoboxType{ Name = Language.Tk_PowerSwitch, Id = 1},
            new ComBoboxType{ Name = Language.Tk_Scan, Id = 2},
            new ComBoboxType{ Name = Language.Tk_Radio, Id = 3},
            new ComBoboxType{ Name = "Tk_InverseFreq/Talkaround", Id = 4},
            new ComBoboxType{ Name = Language.Tk_AlogMonitor, Id = 5},
            new ComBoboxType{ Name = "Tk_Zone+", Id = 6},
            new ComBoboxType{ Name = "Tk_Zone-", Id = 7},
            new ComBoboxType{ Name = Language.Tk_Squelch, Id = 8},
            new ComBoboxType{ Name = Language.Tk_EmergencyStart, Id = 9},
            new ComBoboxType{ Name = Language.Tk_EmergencyStop, Id = 10},
            new ComBoboxType{ Name = Language.Tk_KEY_SIGNAL_CALL, Id = 11},
        };
        /// <summary>
        /// This is SkList1 plus side PTT at Id 12. Ids 0 to 11 must stay the same in both lists,
        /// because one stored value can be shown through either list.
        /// </summary>
        private List<ComBoboxType> SkList2 = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.Tk_NoSet, Id=0},
            new ComBoboxType{ Name = Language.Tk_PowerSwitch, Id = 1},
            new ComBoboxType{ Name = Language.Tk_Scan, Id = 2},
            new ComBoboxType{ Name = Language.Tk_Radio, Id = 3},
            new ComBoboxType{ Name = "Tk_InverseFreq/Talkaround", Id = 4},
            new ComBoboxType{ Name = Language.Tk_AlogMonitor, Id = 5},
            new ComBoboxType{ Name = "Tk_Zone+", Id = 6},
            new ComBoboxType{ Name = "Tk_Zone-", Id = 7},
            new ComBoboxType{ Name = Language.Tk_Squelch, Id = 8},
            new ComBoboxType{ Name = Language.Tk_EmergencyStart, Id = 9},
            new ComBoboxType{ Name = Language.Tk_EmergencyStop, Id = 10},
            new ComBoboxType{ Name = Language.Tk_KEY_SIGNAL_CALL, Id = 11},
            new ComBoboxType{ Name = Language.Tk_KEY_SIDE_PTT, Id = 12},
        };
        /// <summary>
        /// KeyLockMode is one bit of the settings block.
        /// </summary>
        private List<ComBoboxType> KeyLockModeList = new List<ComBoboxType> {
            new ComBoboxType{ Name = "手动", Id = 0},
            new ComBoboxType{ Name = "自动", Id = 1},
        };
        /// <summary>
        /// Ids 2 and 3 select both bands, in the two possible orders.
        /// </summary>
        private List<ComBoboxType> BandSelectionList = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.BandSelection_BandA, Id=0},
            new ComBoboxType{ Name = Language.BandSelection_BandB, Id = 1},
            new ComBoboxType{ Name = "BandSelection_BandA&BandB", Id = 2},
            new ComBoboxType{ Name = "BandSelection_BandB&BandA", Id = 3},
        };
        private List<ComBoboxType> ChannelTypeList = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.ChannelType_Channel, Id=0},
            new ComBoboxType{ Name = Language.ChannelType_VFOFre, Id = 1},
        };
        private List<ComBoboxType> ChannelDisplayList = new List<ComBoboxType> {
            new ComBoboxType{ Name = "ChannelDisplay_Frequency", Id=0},
            new ComBoboxType{ Name = Language.ChannelDisplay_Name, Id = 1},
            new ComBoboxType{ Name = Language.ChannelDisplay_Channel, Id = 2},
        };
        private List<ComBoboxType> PowerOnList = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.PowerOn_LastActiveChannel, Id=0},
            new ComBoboxType{ Name = Language.PowerOn_DesignatedChannel, Id = 1},
        };
        public HA1UV_Settings Model { get; set; }
        #endregion
        /// <summary>
        /// Order matters here. The zone list must be complete before SpecifyZoneAOnChange and
        /// SpecifyZoneBOnChange run, because both look the stored zone up in it.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            // Digits only, at most 8: the radio keeps each password in 8 bytes.
            Rules = new List<Func<string, StringBoolean>>() {
                value => value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$")?true:T("InputIsNumber"),
                value => value != null && value.Length<= 8 ? true : T("Pwd_IsLessThan8"),
            };
            // The page edits the settings object held in the table; without one it edits a fresh
            // HA1UV_Settings that reaches the table on save.
            HA1UV_Settings Data = HA1UVCps.HA1UV_Table["HA1UV_SettingsData"] as HA1UV_Settings;
            // The as cast yields null when the entry is not an HA1UV_Settings. That case also
            // falls back to a new object.
            this.Model = Data ?? new HA1UV_Settings();
            #region MenuExitDelayTime
            // Id 0 is the none entry. Ids 1 to 255 are shown as their own number, which makes 256
            // entries in all.
            MenuExitDelayTimeList.Clear();
            MenuExitDelayTimeList.Add(new ComBoboxType { Name = Language.MenuExitDelayTime_None, Id = 0 });
            for (int i = 1; i <= 255; i++)
            {
                MenuExitDelayTimeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
            }
            #endregion
            #region BacklightBrightness
            // The Cps keeps the brightness between 1 and 15.
            BacklightBrightnessList.Clear();
            for (int i = 0; i <= 14; i++)
            {
                BacklightBrightnessList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i + 1 });
            }
            #endregion
            #region DelayTime_Vox
            DelayTime_VoxList.Clear();
            for (int i = 0; i <= 3; i++)
            {
                // The shown value is (Id + 1) * 500. Ids 0 to 3 show 500, 1000, 1500 and 2000.
                DelayTime_VoxList.Add(new ComBoboxType { Name = ((i + 1) * 500).ToString(), Id = i });
            }
            #endregion
            #region Threshold_Vox
            Threshold_VoxList.Clear();
            for (int i = 0; i <= 14; i++)
            {
                // The shown value is Id + 1, so Id 0 shows 1 and Id 14 shows 15. Unlike
                // brightness, the stored Id is one less than the shown number.
                Threshold_VoxList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
            }
            #endregion
            #region BatteryDelayTime
            BatteryDelayTimeList.Clear();
            for (int i = 0; i <= 15; i++)
            {
                // The shown value is (Id + 1) * 5. Id 0 shows 5 and Id 15 shows 80.
                BatteryDelayTimeList.Add(new ComBoboxType { Name = ((i + 1) * 5).ToString(), Id = i });
            }
            #endregion
            #region CallTone
            CallToneList.Clear();
            for (int i = 0; i < 10; i++)
            {
                CallToneList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
            }
            #endregion
            #region SpecifyZone
            // The channel choices are the enabled channels after the three VFO rows, by
            // ChannelSheetIndex. Zone 4095 offers them all; a zone offers those it lists.
            List<ComBoboxType> channels = (HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as List<HA1UV_Channel>)?
                .FindAll(x => x.ChannelStatus && x.ChannelSheetIndex >= 3)
                .Select(x => new ComBoboxType { Name = x.ChannelSheetName, Id = x.ChannelSheetIndex }).ToList() ?? new List<ComBoboxType>();
            SpecifyZoneList.Clear();
            // The all-zones entry comes first and carries every enabled channel. Without zone data
            // it is the only choice.
            SpecifyZoneList.Add(new SpecifyZoneType { Name = Language.SpecifyZone_AllZone, Id = 4095, SpecifyChannelList = channels });
            if (HA1UVCps.HA1UV_Table["HA1UV_ZoneData"] is List<HA1UV_Zone> zoneList)
            {
                // Zones with ZoneSheeStatus false are left out. A band whose stored zone is one of
                // them finds no entry and gets an empty channel list.
                foreach (HA1UV_Zone zone in zoneList.FindAll(x => x.ZoneSheeStatus))
                {
                    SpecifyZoneList.Add(new SpecifyZoneType
                    {
                        Name = zone.ZoneSheetName,
                        Id = zone.ZoneSheetIndex,
                        SpecifyChannelList = channels.FindAll(c => zone.ZoneChannelList.Contains(c.Id.Value))
                    });
                }
            }
            // These calls come after every zone has been added. Called earlier, they would only
            // find the all-zones entry.
            SpecifyZoneAOnChange();
            SpecifyZoneBOnChange();
            #endregion
            #region NOAA频道
            NOAAList.Clear();
            if (HA1UVCps.HA1UV_Table["HA1UV_NOAAData"] is List<HA1UV_NOAA> NOAAData)
            {
                for (int i = 0; i < NOAAData.Count; i++)
                {
                    // The Id is the position in NOAAData. Reordering that list changes which entry
                    // a stored Id names.
                    NOAAList.Add(new ComBoboxType { Name = NOAAData[i].NOAASheetName, Id = i });
                }
            }
            #endregion
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// The channel choices of band A follow its zone; an unknown zone offers none.
        /// </summary>
        public void SpecifyZoneAOnChange()
        {
            SpecifyChannelAList = SpecifyZoneList.Find(x => x.Id.Equals(Model.BandA_SpecifyZone))?.SpecifyChannelList ?? new List<ComBoboxType>();
        }

        /// <summary>
        /// This follows the same rule as band A, reading BandB_SpecifyZone. An unknown zone gives
        /// an empty list.
        /// </summary>
        public void SpecifyZoneBOnChange()
        {
            SpecifyChannelBList = SpecifyZoneList.Find(x => x.Id.Equals(Model.BandB_SpecifyZone))?.SpecifyChannelList ?? new List<ComBoboxType>();
        }

        /// <summary>
        /// Cuts both passwords to 8 characters, the length the radio keeps.
        /// </summary>
        private void PwdVer()
        {
            // Null passwords are left null. Only text longer than 8 characters is shortened.
            if (Model.Password_ReadFrequency != null && Model.Password_ReadFrequency.Length > 8)
                Model.Password_ReadFrequency = Model.Password_ReadFrequency.Substring(0, 8);
            if (Model.Password_StartFrequency != null && Model.Password_StartFrequency.Length > 8)
                Model.Password_StartFrequency = Model.Password_StartFrequency.Substring(0, 8);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                // The entry is removed first, so Add never meets a key that is already there.
                // Model becomes the stored object.
                HA1UVCps.HA1UV_Table.Remove("HA1UV_SettingsData");
                HA1UVCps.HA1UV_Table.Add("HA1UV_SettingsData", this.Model);
                // The snackbar task is not awaited, so the true result returns without waiting for
                // the message.
                ShowMsgInfo(T(Language.SaveSuccessfully), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the swap is logged and reported as a failed save, and false is
                // returned.
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T(Language.SaveFail), AlertTypes.Error);
                return false;
            }
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
