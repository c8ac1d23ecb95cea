/*
 * Holds the data the RB58 settings page binds to: where its settings object lives and the entries
 * each select offers. Table and SettingsKey are virtual, so a derived page can point every lookup
 * at another table and key. UsableChannels reads the "RB58_ChannelData" entry of that same Table
 * and keeps only channels whose ChannelStatus is true. It yields an empty list when that entry is
 * missing or of another type. Each read runs FindAll again, so it builds a new list that reflects
 * the channel data at that moment.
 */
using Mxl.Web.Global;
using ZentaRo.Services;
using ZentaRo.Utils;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.RB58;

public partial class Settings : ProComponentBase
{
    /// <summary>
    /// The table and key the model's Cps fills on Read/Open/New and reads on Write/Save. RB58FCps
    /// keeps the same settings class in the RDTP table under its own key (RB58F's page).
    /// </summary>
    protected virtual System.Collections.Hashtable Table => CpsHelper.Spec.RB58Cps.RB58_Table;
    /// <summary>
    /// Because this is virtual, a derived page can keep the same settings class in the same table
    /// under a separate key without the two pages overwriting each other.
    /// </summary>
    protected virtual string SettingsKey => "RB58_SettingsData";

    /// <summary>
    /// The channels the selects offer: disabled channels are never offered, in either band.
    /// </summary>
    protected virtual List<RB58_Channel> UsableChannels =>
        (Table["RB58_ChannelData"] as RB58_ChannelList)?.ChannelSheetList.FindAll(x => x.ChannelStatus) ?? new();

    private string DPLLeftStr = "D";
    private string DPLRightStr = "N";

    /// <summary>
    /// The lists in this group and the next start empty, so a select bound to one of them offers no
    /// choices until entries are added.
    /// </summary>
    private List<ComBoboxType> SquelchLevelList = new();
    private List<ComBoboxType> CallToneIndexList = new();
    private List<ComBoboxType> BacklightBrightnessList = new();
    private List<ComBoboxType> DelayTime_VoxList = new();
    private List<ComBoboxType> Threshold_VoxList = new();

    private List<ComBoboxType> MenuExitDelayTimeList = new();
    private List<ComBoboxType> RelayTailDelayTimeList = new();
    /// <summary>
    /// Unlike its neighbours, this list holds SpecifyZoneType entries instead of ComBoboxType.
    /// </summary>
    private List<SpecifyZoneType> SpecifyZoneList = new();
    /// <summary>
    /// Band A and band B each keep their own channel list, so each band's select is bound to a
    /// separate list.
    /// </summary>
    private List<ComBoboxType> SpecifyChannelAList = new();
    private List<ComBoboxType> SpecifyChannelBList = new();

    /// <summary>
    /// The Ids work as bit flags: 6 is 2 + 4, settings clone plus channel clone, while 1 stands
    /// alone for a full clone.
    /// </summary>
    private List<ComBoboxType> CloneModeList = new()
    {
        new(){ Name = "CloneMode_AllClone", Id = 1 },
        new(){ Name = "CloneMode_SetingsClone", Id = 2 },
        new(){ Name = "CloneMode_ChannelClone", Id = 4 },
        new(){ Name = "CloneMode_Channel&SetingsClone", Id = 6 },
    };

    /// <summary>
    /// Id counts 5-unit steps: Id n shows 5n, so Id 3 shows "15", and Id 0 turns the feature off.
    /// </summary>
    private List<ComBoboxType> TOT_RekeyDelayList = new()
   {
        new(){ Name = "OFF", Id = 0},
        new(){ Name = "5", Id = 1},
        new(){ Name = "10", Id = 2},
        new(){ Name = "15", Id = 3},
        new(){ Name = "20", Id = 4},
        new(){ Name = "25", Id = 5},
        new(){ Name = "30", Id = 6},
   };

    /// <summary>
    /// The stored Id is the tone's position, 0 to 3, not its frequency, so 1750Hz is stored as 2.
    /// </summary>
    private List<ComBoboxType> SingleToneList = new()
   {
        new(){ Name = $"1000Hz", Id = 0},
        new(){ Name = $"1450Hz", Id = 1},
        new(){ Name = $"1750Hz", Id = 2},
        new(){ Name = $"2100Hz", Id = 3},
   };

    private List<ComBoboxType> MICList = new()
   {
        new(){ Name = "MIC_Low", Id = 0},
        new(){ Name = "MIC_Normal", Id = 1},
        new(){ Name = "MIC_Strengthen", Id = 2},
   };

    private List<ComBoboxType> ChannelTypeList = new()
   {
        new(){ Name = "ChannelType_Channel", Id = 0},
        new(){ Name = "ChannelType_VFOFre", Id = 1},
   };

    private List<ComBoboxType> PowerOnList = new()
    {
        new(){ Name = "PowerOn_LastActiveChannel", Id = 0 },
        new(){ Name = "PowerOn_DesignatedChannel", Id = 1 },
    };

    private List<ComBoboxType> ChannelDisplayList = new()
   {
        new(){ Name = "ChannelDisplay_Frequency", Id = 0},
        new(){ Name = "ChannelDisplay_Name", Id = 1},
        new(){ Name = "ChannelDisplay_Channel", Id = 2},
   };

    private List<ComBoboxType> BatteryModeList = new()
   {
        new(){ Name = "OFF", Id = 0},
        new(){ Name = "1:1", Id = 1},
        new(){ Name = "1:2", Id = 2},
        new(){ Name = "1:4", Id = 3},
   };
    /// <summary>
    /// Id n stands for 5n minutes: Id 12 would be 60, which is shown as "1h".
    /// </summary>
    private List<ComBoboxType> AloneWorkTimeList = new()
   {
        new(){ Name = "OFF", Id = 0},
        new(){ Name = "5min", Id = 1},
        new(){ Name = "10min", Id = 2},
        new(){ Name = "15min", Id = 3},
        new(){ Name = "20min", Id = 4},
        new(){ Name = "25min", Id = 5},
        new(){ Name = "30min", Id = 6},
        new(){ Name = "35min", Id = 7},
        new(){ Name = "40min", Id = 8},
        new(){ Name = "45min", Id = 9},
        new(){ Name = "50min", Id = 10},
        new(){ Name = "55min", Id = 11},
        new(){ Name = "1h", Id = 12},
   };

    /// <summary>
    /// The Ids run 0 to 13 without gaps, but the durations do not grow evenly. They rise in 5s
    /// steps up to Id 5 (30s), then go 1, 3 and 5 minutes, then rise in 5-minute steps. An Id
    /// cannot be worked out from a duration, so it has to be looked up here.
    /// </summary>
    private List<ComBoboxType> BatteryDelayTimeList = new()
   {
        new(){ Name = "5s", Id = 0},
        new(){ Name = "10s", Id = 1},
        new(){ Name = "15s", Id = 2},
        new(){ Name = "20s", Id = 3},
        new(){ Name = "25s", Id = 4},
        new(){ Name = "30s", Id = 5},

        new(){ Name = "1min", Id = 6},
        new(){ Name = "3min", Id = 7},
        new(){ Name = "5min", Id = 8},
        new(){ Name = "10min", Id = 9},
        new(){ Name = "15min", Id = 10},
        new(){ Name = "20min", Id = 11},
        new(){ Name = "25min", Id = 12},
        new(){ Name = "30min", Id = 13},
   };

    /// <summary>
    /// Id 0 is the always-open setting rather than a duration, and the later steps are uneven as
    /// well. For example, Id 11 is 5min and Id 12 jumps to 15min.
    /// </summary>
    private List<ComBoboxType> BacklightTimeList = new()
   {
        new(){ Name = "BacklightTime_Open", Id = 0},
        new(){ Name = "5s", Id = 1},
        new(){ Name = "10s", Id = 2},
        new(){ Name = "15s", Id = 3},
        new(){ Name = "20s", Id = 4},
        new(){ Name = "25s", Id = 5},
        new(){ Name = "30s", Id = 6},

        new(){ Name = "1min", Id = 7},
        new(){ Name = "2min", Id = 8},
        new(){ Name = "3min", Id = 9},
        new(){ Name = "4min", Id = 10},
        new(){ Name = "5min", Id = 11},

        new(){ Name = "15min", Id = 12},
        new(){ Name = "30min", Id = 13},
        new(){ Name = "45min", Id = 14},
        new(){ Name = "1h", Id = 15},
   };

    /// <summary>
    /// The Ids are sparse codes (0, 1, 2, 5, 12, 15, 33, 34), not positions. The fifth entry is
    /// stored as 12, so a select must bind Id and never the list index.
    /// </summary>
    private List<ComBoboxType> SkList = new()
   {
        new(){ Name = "Tk_NoSet", Id = 0 },
        new(){ Name = "Tk_PowerSwitch", Id = 1 },
        new(){ Name = "Tk_Scan", Id = 2 },
        new(){ Name = "Tk_InverseFreq/Talkaround", Id = 5 },
        new(){ Name = "Tk_VOX", Id = 12 },
        new(){ Name = "Tk_AlogMonitor", Id = 15 },
        new(){ Name = "Tk_BandSwitch", Id = 33 },
        new(){ Name = "Tk_WeatherAlanrm", Id = 34 },
   };

    /// <summary>
    /// Each Id is the step size in Hz, so 6.25KHz is stored as 6250.
    /// </summary>
    private List<ComBoboxType> FreStepList = new()
   {
        new(){ Name = $"2.5KHz", Id = 2500},
        new(){ Name = $"5KHz", Id = 5000},
        new(){ Name = $"6.25KHz", Id = 6250},
        new(){ Name = $"10KHz", Id = 10000},
        new(){ Name = $"12.5KHz", Id = 12500},
        new(){ Name = $"25KHz", Id = 25000},
        new(){ Name = $"50KHz", Id = 50000},
   };

    /// <summary>
    /// Ids 2 and 3 cover the same two bands in opposite order.
    /// </summary>
    private List<ComBoboxType> BandSelectionList = new()
   {
        new(){ Name = "BandSelection_BandA", Id = 0 },
        new(){ Name = "BandSelection_BandB", Id = 1},
        new(){ Name = "BandSelection_BandA&BandB", Id = 2 },
        new(){ Name = "BandSelection_BandB&BandA", Id = 3 },
   };
}
