/*
 * Builds the option lists for a radio settings page and binds them to a setting model taken from
 * the shared hash table. Initialization first picks the model and derives the SaleArea 6 variant
 * flag, then fills each list with name and Id pairs, where the Id is the stored value and the name
 * is what the user sees. The channel and priority lists come from the channel data held under a
 * separate key. Two input handlers restrict the BOT and EOT strings to a character set and length.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

using Toolbelt.Blazor.HotKeys2;
using System.Text;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;

namespace ZentaRo.Pages.RB48Pro;

public partial class Setting : ProComponentBase
{
    /// <summary>
    /// Bound setting object, assigned in OnInitializedAsync before any list is built and null until
    /// then.
    /// </summary>
    public RB48Plus_Setting Model { get; set; }

    [Inject]
    private UtilService UtilSer { get; set; }

    [Inject]
    private AvaloniaFileService FileService { get; set; }

    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] NavigationManager NavMan { get; set; }
    [Inject] ISessionStorageService SessionStorageSer { get; set; }
    [Inject] ILocalStorageService LocalStorageSer { get; set; }

    #region ---------- 下拉联动 ----------------
    List<ComBoboxType> SquelchLevelList { get; set; }
    List<ComBoboxType> BatteryModeList { get; set; }
    List<ComBoboxType> TimeOutList { get; set; }
    List<ComBoboxType> MICGainList { get; set; }
    List<ComBoboxType> VoicePromptsList { get; set; }
    List<ComBoboxType> WarnModeList { get; set; }
    List<ComBoboxType> QTTailModeList { get; set; }
    List<ComBoboxType> ChannelNumList { get; set; }
    List<ComBoboxType> DisplaySetList { get; set; }
    List<ComBoboxType> WxChannelList { get; set; }
    List<ComBoboxType> CallToneList { get; set; }
    List<ComBoboxType> PriorityChannelList { get; set; }
    List<ComBoboxType> KeyLockModeList { get; set; }
    List<ComBoboxType> ScanModeList { get; set; }
    List<ComBoboxType> ScanIntervalList { get; set; }
    List<ComBoboxType> GroupChannelList { get; set; }
    List<ComBoboxType> ResetTimeList { get; set; }
    List<ComBoboxType> VoxLevelList { get; set; }
    List<ComBoboxType> VoxDelayTimeList { get; set; }
    List<ComBoboxType> Sk_LongList { get; set; }
    /// <summary>
    /// True when the model's SaleArea is 6; here it only decides whether a None entry is added to
    /// the side key long press list.
    /// </summary>
    bool IsRB648Pro { get; set; }
    #endregion -------------------

    protected override Task OnInitializedAsync()
    {
        // A stored value that is not an RB48Plus_Setting, including null, leaves a new default
        // model instead.
        if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable[DataKeyName.RB48Plus_SettingData] is RB48Plus_Setting m)
        {
            Model = m;
        }
        else
        {
            Model = new RB48Plus_Setting();
        }
        IsRB648Pro = Model.SaleArea == 6;
        #region ---------- 下拉数据初始化 ----------------

        #region --- 电池模式
        BatteryModeList = new List<ComBoboxType>() {
            new() { Name=T("Battery_Standard"),Id=0},
            new() { Name=T("Battery_Super"),Id=1 }
        };
        #endregion


        #region --- 双段
        // Starts empty and gets one entry per channel that has a receive frequency, in the loop
        // below that also fills the priority list.
        ChannelNumList = [];
        #endregion

        #region --- 优先信道
        PriorityChannelList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 }
        };
        // Channel entries are added only when the channel data key exists and holds a list of
        // RB48Plus_Channel; otherwise the channel list stays empty and the priority list holds
        // just OFF.
        if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable != null && CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey(DataKeyName.RB48Plus_ChannelData))
        {
            if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable[DataKeyName.RB48Plus_ChannelData] is List<RB48Plus_Channel> listChannels)
            {
                if (listChannels.Any(l => l.ReciverFre != null))
                {
                    var addChannel = listChannels.FindAll(l => l.ReciverFre != null);
                    for (int i = 0; i < addChannel.Count; i++)
                    {
                        // Ids differ between the two lists: the channel list uses the zero-based
                        // sheet index and the priority list adds one because Id 0 is OFF; e.g.
                        // sheet index 4 gives name "5", channel Id 4 and priority Id 5.
                        ChannelNumList.Add(new ComBoboxType() { Name = $"{addChannel[i].ChannelSheetIndex + 1}", Id = addChannel[i].ChannelSheetIndex });
                        PriorityChannelList.Add(new ComBoboxType() { Name = $"{addChannel[i].ChannelSheetIndex + 1}", Id = addChannel[i].ChannelSheetIndex + 1 });
                    }
                }
            }
        }

        // Both properties now refer to the same list object, so a later change to one list shows
        // in the other.
        GroupChannelList = PriorityChannelList;
        #endregion

        #region --- 提示音
        VoicePromptsList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 },
        new() { Name=T("英语"),Id=2 }
        };
        #endregion

        #region --- 呼叫音
        CallToneList = [];
        // Tones 0 to 10, with the Id equal to the shown number.
        for (int i = 0; i <= 10; i++)
        {
            CallToneList.Add(new ComBoboxType() { Name = $"{i}", Id = i });
        }
        #endregion


        #region --- 话筒增益
        MICGainList = [];
        for (int i = 0; i <= 10; i++)
        {
            // Stored Id 0 to 10 is shown as gain -5 to +5; e.g. Id 0 shows "-5" and Id 5 shows
            // "0".
            MICGainList.Add(new ComBoboxType() { Name = $"{i - 5}", Id = i });
        }
        #endregion

        #region --- QT尾音消除
        QTTailModeList = new List<ComBoboxType>() {
            new() { Name=T("QT_Normal"),Id=0 },
            new() { Name=T("QT_Special"),Id=1 }
        };
        #endregion

        #region --- vox等级
        VoxLevelList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 },
        };
        // Ids 1 to 9 follow OFF at 0, giving ten VOX levels.
        for (var i = 1; i < 10; i++)
        {
            VoxLevelList.Add(new ComBoboxType() { Name = $"{i}", Id = i });
        }
        #endregion

        #region --- vox延时
        VoxDelayTimeList = [];
        for (var i = 0; i < 6; i++)
        {
            // Id i shows (i + 1) half seconds: Id 0 is 0.5s and Id 5 is 3s.
            VoxDelayTimeList.Add(new ComBoboxType() { Name = $"{(i + 1) * 0.5}s", Id = i });
        }
        #endregion

        #region --- 短长按3功能
        // Ids are stored codes, not positions, so they skip values: 2, 5, 8 and 9, plus 0 for
        // None, which is inserted first on the SaleArea 6 variant.
        Sk_LongList = new List<ComBoboxType>() {
        new() { Name=T("Side_Warn"),Id=2 },
        new() { Name=T("GroupCall"),Id=5 },
        new() { Name=T("Talk"),Id=8 },
        new() { Name=T("AI Audio"),Id=9 }
        };
        if (IsRB648Pro)
        {
            Sk_LongList?.Insert(0, new ComBoboxType() { Name = T("None"), Id = 0 });
        }
        #endregion

        #region --- 复位时间
        ResetTimeList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 }
        };
        // Ids 1 to 20 are seconds, with Id 0 as OFF.
        for (var i = 1; i <= 20; i++)
        {
            ResetTimeList.Add(new ComBoboxType() { Name = $"{i}s", Id = i });
        }
        #endregion

        #region --- 静噪等级
        SquelchLevelList = [];
        for (var i = 0; i < 10; i++)
        {
            SquelchLevelList.Add(new ComBoboxType() { Name = $"{i}", Id = i });
        }
        #endregion

        #region --- 发射超时
        TimeOutList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 }
        };
        // Id i stands for i × 15 seconds, so Id 1 is 15s and Id 40 is 600s; Id 0 is OFF.
        for (var i = 1; i <= 40; i++)
        {
            TimeOutList.Add(new ComBoboxType() { Name = $"{i * 15}s", Id = i });
        }
        #endregion

        #region --- 报警声音
        WarnModeList = new List<ComBoboxType>() {
        new() { Name=T("OFF"),Id=0 },
        new() { Name=T("WarnMode_NativeWarn"),Id=1 },
        new() { Name=T("WarnMode_RemoteWarn"),Id=2 }
        };
        #endregion



        #region --- 背光时间
        DisplaySetList = [];
        // Ids 0 to 19 show 1s to 20s, then Ids 20, 21 and 22 add 60s, 120s and "cont", so an Id is
        // not a number of seconds.
        for (int i = 0; i < 20; i++)
        {
            DisplaySetList.Add(new ComBoboxType() { Name = $"{i + 1}s", Id = i });
        }
        DisplaySetList.Add(new ComBoboxType() { Name = $"60s", Id = 20 });
        DisplaySetList.Add(new ComBoboxType() { Name = $"120s", Id = 21 });
        DisplaySetList.Add(new ComBoboxType() { Name = $"cont", Id = 22 });
        #endregion

        #region --- 氛围灯
        WxChannelList = [];
        // Ids 0 to 10 are shown as 1 to 11.
        for (var i = 0; i < 11; i++)
        {
            WxChannelList.Add(new ComBoboxType() { Name = $"{i + 1}", Id = i });
        }
        #endregion

        #region --- 按键锁定模式
        KeyLockModeList = new List<ComBoboxType>() {
        new() { Name=T("手动"),Id=0 },
        new() { Name=T("自动"),Id=1 }
        };
        #endregion

        #region --- 扫描模式
        ScanModeList = new List<ComBoboxType>() {
        new() { Name=T("ScanMode_TO"),Id=0 },
        new() { Name=T("ScanMode_CO"),Id=1 },
        new() { Name=T("ScanMode_SE"),Id=2 }
        };
        #endregion

        #region --- 扫描间隔
        ScanIntervalList = [];
        for (var i = 0; i < 8; i++)
        {
            // Id i shows 150 + 50·i milliseconds: Id 0 is 150ms and Id 7 is 500ms.
            ScanIntervalList.Add(new ComBoboxType() { Name = $"{150 + i * 50}ms", Id = i });
        }
        #endregion

        #endregion-------------------
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// BOT只能数字字母*#，数量最大16
    /// </summary>
    private async Task BOTOnInput()
    {
        // Null or empty input is left as is. Otherwise characters outside 0-9, A-D, * and # are
        // removed and the rest is uppercased; e.g. "12ab#xyz" becomes "12AB#". Only ASCII remains,
        // one byte per character, so the 16-byte cut keeps the first 16 characters.
        if (!string.IsNullOrEmpty(Model.BOT))
        {
            Model.BOT = Regex.Replace(Model.BOT, "[^A-Da-d0-9*#]", "").ToUpper();
            byte[] bytes = Encoding.UTF8.GetBytes(Model.BOT);
            if (bytes.Length > 16)
            {
                Model.BOT = Encoding.UTF8.GetString(bytes.Take(16).ToArray());
            }
        }
    }

    /// <summary>
    /// EOT只能数字字母*#，数量最大16
    /// </summary>
    private async Task EOTOnInput()
    {
        // Applies the same filtering and 16-character cap as BOTOnInput to the EOT string.
        if (!string.IsNullOrEmpty(Model.EOT))
        {
            Model.EOT = Regex.Replace(Model.EOT, "[^A-Da-d0-9*#]", "").ToUpper();
            byte[] bytes = Encoding.UTF8.GetBytes(Model.EOT);
            if (bytes.Length > 16)
            {
                Model.EOT = Encoding.UTF8.GetString(bytes.Take(16).ToArray());
            }
        }
    }
}
