/*
 * Code-behind for a Blazor settings page that edits one HA1G_Settings object kept in the shared
 * static table CpsHelper.Spec.HA1GCps.HA1G_Table under the key "HA1G_SettingsData".
 * OnInitializedAsync first binds Model to that stored object, or to a new one when none is stored.
 * It then fills the dropdown option lists: some are fixed field initializers, some are generated
 * by counting loops, and the zone, channel and NOAA lists are read from other entries of the same
 * table. SaveConfig writes Model back under the same key and reports the outcome through
 * ShowMsgInfo. The lists and Model are only ready after OnInitializedAsync has run.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using ZentaRo.Model;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Pages.HA1;

namespace ZentaRo.Pages.HA1G
{
    public partial class Settings : ProComponentBase 
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        #region Service
        /// <summary>
        /// The popup service is used only by ShowMsgInfo to queue snackbar messages.
        /// </summary>
        [Inject] IPopupService PopupService { get; set; }
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        #endregion
        #region Parameters
        /// <summary>
        /// These lists start empty and are filled in OnInitializedAsync; each entry pairs a display
        /// Name with the numeric Id the setting stores.
        /// </summary>
        private List<ComBoboxType> SquelchLevelList = new List<ComBoboxType>();
        private List<ComBoboxType> CallToneList = new List<ComBoboxType>();
        private List<ComBoboxType> FreStepList = new List<ComBoboxType>();
        /// <summary>
        /// The Ids run 0 to 3 in order; only Id 0 gets a localized label, and the other three
        /// labels are literal text.
        /// </summary>
        private List<ComBoboxType> BatteryModeList = new List<ComBoboxType> {
             new ComBoboxType{ Name = Language.ValueType_Close, Id=0},
             new ComBoboxType{ Name = "1:1", Id=1 },
             new ComBoboxType{ Name = "1:2", Id=2},
             new ComBoboxType{ Name = "1:4", Id=3}
        };
        private List<ComBoboxType> BatteryDelayTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> MenuExitDelayTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> BacklightBrightnessList = new List<ComBoboxType>();
        private List<ComBoboxType> DelayTime_VoxList = new List<ComBoboxType>();
        private List<ComBoboxType> Threshold_VoxList = new List<ComBoboxType>();
        private List<ComBoboxType> SpecifyZoneList =new List<ComBoboxType>();
        private List<ComBoboxType> SpecifyChannelAList = new List<ComBoboxType>();
        private List<ComBoboxType> SpecifyChannelBList = new List<ComBoboxType>();
        private List<ComBoboxType> NOAAList = new List<ComBoboxType>();
        /// <summary>
        /// Fixed three-entry lists like this one use Ids 0 to 2 in the order shown.
        /// </summary>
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
        /// Sixteen entries with contiguous Ids 0 to 15; only Id 0 is localized, and the duration
        /// labels stay the same in every language.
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
        /// <summary>
        /// Ids 0 to 11; three entries use literal strings rather than Language keys, so those
        /// labels appear exactly as written.
        /// </summary>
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
        /// The same twelve entries as SkList1, plus Id 12 at the end.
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
        /// Ids 2 and 3 use literal label strings instead of Language keys.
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
        /// <summary>
        /// The Id 0 label is a literal string, while Ids 1 and 2 are localized.
        /// </summary>
        private List<ComBoboxType> ChannelDisplayList = new List<ComBoboxType> {
            new ComBoboxType{ Name = "ChannelDisplay_Frequency", Id=0},
            new ComBoboxType{ Name = Language.ChannelDisplay_Name, Id = 1},
            new ComBoboxType{ Name = Language.ChannelDisplay_Channel, Id = 2},
        };
        private List<ComBoboxType> PowerOnList = new List<ComBoboxType> {
            new ComBoboxType{ Name = Language.PowerOn_LastActiveChannel, Id=0},
            new ComBoboxType{ Name = Language.PowerOn_DesignatedChannel, Id = 1},
        };
        /// <summary>
        /// When the table already holds settings, Model points to that same object, because the
        /// cast returns the same reference, so edits reach the table entry even before saving.
        /// </summary>
        public HA1G_Settings Model { get; set; }
        #endregion
        protected async override Task OnInitializedAsync()
        {
            // The "as" cast gives null when the entry is not an HA1G_Settings, and the else branch
            // then starts from a fresh instance.
            HA1G_Settings Data = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_SettingsData"] as HA1G_Settings;
            if (Data != null)
            {
                this.Model = Data;
            }
            else
            {
                this.Model = new HA1G_Settings();
            }
            #region MenuExitDelayTime
            // Each list is cleared before it is filled, so running initialization again does not
            // duplicate entries. This list ends with 256 items: Id 0 is the "none" entry, and Ids
            // 1 to 255 have labels equal to their Id.
            MenuExitDelayTimeList.Clear();
            MenuExitDelayTimeList.Add(new ComBoboxType { Name = Language.MenuExitDelayTime_None, Id = 0 });
            for (int i = 1; i <= 255; i++)
            {
                MenuExitDelayTimeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
            }
            #endregion
            #region BacklightBrightness
            BacklightBrightnessList.Clear();
            // Ids here run from 1 to 15 instead of from 0; the loop value i = 0 gives Id 1 with
            // label "1", and each label equals its Id.
            for (int i = 0; i <= 14; i++)
            {
                BacklightBrightnessList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i + 1 });
            }
            #endregion
            #region DelayTime_Vox
            DelayTime_VoxList.Clear();
            // The Id is the loop index, and the label is (Id + 1) * 500, so Id 0 shows "500" and
            // Id 3 shows "2000".
            for (int i = 0; i <= 3; i++)
            {
                DelayTime_VoxList.Add(new ComBoboxType { Name = ((i + 1) * 500).ToString(), Id = i });
            }
            #endregion
            #region Threshold_Vox
            Threshold_VoxList.Clear();
            // Unlike brightness, the Ids here are zero-based with labels one higher: Id 0 shows
            // "1" and Id 14 shows "15".
            for (int i = 0; i <= 14; i++)
            {
                Threshold_VoxList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
            }
            #endregion
            #region BatteryDelayTime
            BatteryDelayTimeList.Clear();
            // Sixteen entries, each labeled (Id + 1) * 5, so Id 0 shows "5" and Id 15 shows "80".
            for (int i = 0; i <= 15; i++)
            {
                BatteryDelayTimeList.Add(new ComBoboxType { Name = ((i + 1) * 5).ToString() , Id = i });
            }
            #endregion
            #region CallTone
            CallToneList.Clear();
            // Ten entries, Ids 0 to 9, with labels 1 to 10.
            for (int i = 0; i < 10; i++)
            {
                CallToneList.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
            }
            #endregion
            #region FreStep
            FreStepList.Clear();
            // Six entries labeled Id * 5000, so Id 0 shows "0" and Id 5 shows "25000".
            for (int i = 0; i < 6; i++)
            {
                FreStepList.Add(new ComBoboxType { Name = (i * 5000).ToString(), Id = i });
            }
            #endregion
            #region SpecifyZone
            SpecifyZoneList.Clear();
            // Id 0 is the "all zones" choice. Each zone Id is its 1-based position, so Id i refers
            // to AreaSheetList[i - 1].
            SpecifyZoneList.Add(new ComBoboxType { Name = Language.SpecifyZone_AllZone, Id = 0});
            // The pattern match yields null when the table entry is not a List<HA1G_Zone>, and in
            // that case only the "all zones" entry remains.
            HA1G_ZoneList ZoneData = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ZoneData"] is List<HA1G_Zone> ZoneDataList ? new HA1G_ZoneList { AreaSheetList = ZoneDataList, AreaSheetCount = ZoneDataList.Count } : null;
            if (ZoneData != null)
            {
                for (int i = 1; i <= ZoneData.AreaSheetList.Count; i++)
                {
                    // Zones whose AreaSheeStatus is false are skipped without renumbering, so Ids
                    // can have gaps; with only zones 1 and 3 enabled, the list holds Ids 0, 1 and
                    // 3.
                    if (ZoneData.AreaSheetList.Count >= i && ZoneData.AreaSheetList[i - 1].AreaSheeStatus)
                    {
                        SpecifyZoneList.Add(new ComBoboxType { Name = ZoneData.AreaSheetList[i - 1].AreaSheetName, Id =i });
                    }
                }
            }
            #endregion
            #region SpecifyChannelA
            SpecifyChannelAList.Clear();
            SpecifyChannelAList.Add(new ComBoboxType { Name = Language.SpecifyChannel_AllChannel, Id = 0 });
            // ChannelData is built once here and reused for the B list below; channel Ids follow
            // the same 1-based, gap-keeping rule as zones, filtered on ChannelStatus.
            HA1G_ChannelList ChannelData = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ChannelData"] is List<HA1G_Channel> ChannelDataList ? new HA1G_ChannelList { ChannelSheetList = ChannelDataList, ChannelSheetCount = ChannelDataList.Count } : null;
            if (ChannelData != null)
            {
                for (int i = 1; i <= ChannelData.ChannelSheetList.Count; i++)
                {
                    if (ChannelData.ChannelSheetList.Count >= i && ChannelData.ChannelSheetList[i - 1].ChannelStatus)
                    {
                        SpecifyChannelAList.Add(new ComBoboxType { Name = ChannelData.ChannelSheetList[i - 1].ChannelSheetName, Id = i });
                    }
                }
            }
            #endregion
            #region SpecifyChannelB
            // The B list is built the same way as the A list, but as its own separate instance, so
            // the two selectors never share one list object.
            SpecifyChannelBList.Clear();
            SpecifyChannelBList.Add(new ComBoboxType { Name = Language.SpecifyChannel_AllChannel, Id = 0 });
            if (ChannelData != null)
            {
                for (int i = 1; i <= ChannelData.ChannelSheetList.Count; i++)
                {
                    if (ChannelData.ChannelSheetList.Count >= i && ChannelData.ChannelSheetList[i - 1].ChannelStatus)
                    {
                        SpecifyChannelBList.Add(new ComBoboxType { Name = ChannelData.ChannelSheetList[i - 1].ChannelSheetName, Id = i });
                    }
                }
            }
            #endregion
            #region NOAA频道
            NOAAList.Clear();
            HA1G_NOAAList NOAAData = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_NOAAData"] is List<HA1G_NOAA> NOAADataList ? new HA1G_NOAAList { NOAASheetList = NOAADataList, NOAASheetCount = NOAADataList.Count } : null;
            if (NOAAData != null)
            {
                // NOAA Ids are zero-based list positions, with no "all" entry and no status
                // filter, unlike the zone and channel lists.
                for (int i = 0; i < NOAAData.NOAASheetList.Count; i++)
                {
                    if (NOAAData.NOAASheetList.Count >= i)
                    {
                        NOAAList.Add(new ComBoboxType { Name = NOAAData.NOAASheetList[i].NOAASheetName, Id = i });
                    }
                }
            }
            #endregion
            // The base initialization runs only after Model and every list are ready.
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        private bool SaveConfig()
        {
            // Any exception from the table calls is logged through LogsUtil.Info and reported with
            // an error snackbar, and the method then returns false; it returns true only when both
            // table calls succeed.
            try
            {
                // Removing the key first clears any stored entry, so the Add that follows does not
                // run into an existing key.
                CpsHelper.Spec.HA1GCps.HA1G_Table.Remove("HA1G_SettingsData");
                CpsHelper.Spec.HA1GCps.HA1G_Table.Add("HA1G_SettingsData", this.Model);
                // The Task returned by ShowMsgInfo is not awaited, so SaveConfig returns without
                // waiting for the snackbar.
                ShowMsgInfo(T(Language.SaveSuccessfully), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T(Language.SaveFail), AlertTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Passes the message and alert type to the popup service along with false and 5000 as the
        /// remaining arguments, and returns the enqueue task without awaiting it.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
