/*
 * Razor page code for viewing and editing the H1 channel list stored under "H1_ChannelList" in
 * H1Cps.H1_Table. OnInitializedAsync takes that list by reference, or builds three default
 * channels when it is absent, so changes through List_Model act on the stored list itself. After
 * the first render, InitData runs on a background task. Rows are added, deleted, edited inline
 * after a double-click, or opened in the ChannelEdit dialog, which receives a copy of CurrentItem
 * plus the option lists held here. Input handlers filter frequency text, clamp frequencies to the
 * bands in RXList, check channel names and keep each *Name field matched to its selected Id; add
 * and delete end with SaveConfig.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using CpsHelper;
using CpsHelper.Spec;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Model.Spec.NR40.Data;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.Channel;

[Route("/H1/Chanel")]
public partial class Chanel
{
    double? TableHeight { get; set; }

    /// <summary>
    /// Maps the flag to a theme name: true gives "dark", false gives "default".
    /// </summary>
    private string Theme => IsDarkMode ? "dark" : "default";

    private bool IsDarkMode { get; set; }

    ChannelEdit ChannelEdit { get; set; }

    /// <summary>
    /// Band ranges used by ValidateFreNum; while this is null, every validated frequency becomes
    /// null.
    /// </summary>
    public List<FreqRang> RXList { get; set; }
    public List<FreqRang> TXList { get; set; }
    public bool dialog { get; set; } = false;
    private ProgressDlg progressDlg { get; set; }
    private bool IsLoading { get; set; } = false;
    public ElementReference TableRef { get; set; }

    /// <summary>
    /// Although this is a parameter, OnInitializedAsync always replaces it, either with the stored
    /// list or with the defaults.
    /// </summary>
    [Parameter]
    public List<H1_Channel> List_Model { get; set; }

    public List<H1_Channel> ImportChannelList { get; set; }
    public List<H1_Channel> PageList { get; set; }

    public H1_Channel CurrentItem { get; set; }

    public bool IsEdit { get; set; } = false;

    protected override Task OnInitializedAsync()
    {
        IsLoading = true;

        List<H1_Channel> obj = null;

        // The `as` cast yields null when the stored value is not a List<H1_Channel>, which sends
        // the page to the default channels just like a missing key.
        if (H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            obj = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;

        if (obj != null) {

            List_Model = obj;
            // Labels rows from ChNum: 0 becomes "VFOA", 1 becomes "VFOB", and ChNum 5 becomes "4".
            // The stored objects are modified in place.
            List_Model.ForEach(l => {
                l.Index =  l.ChNum == 0 ? "VFOA" : l.ChNum == 1 ? "VFOB"  :  (l.ChNum - 1).ToString();
            }); 
        }
        else {
        // Fallback when nothing is stored: three channels, all at 440 with RealChNum 0. The third
        // has ChType 1, and Index is set directly to "1"–"3" rather than through the VFO labelling
        // above.
        List_Model =
         [
             new H1_Channel
            {
                ChNum = 0,
                RealChNum = 0,
                RxFrequency = 440,
                RxFrequencyStr = "440.00000",
                ChType = 0,
                TxFrequency = 440,
                TxFrequencyStr = "440.00000",
                ChName = $"{T("ChName")} 1",
                Index = "1"
            },

             new H1_Channel
            {
                ChNum = 1,
                RealChNum = 0,
                RxFrequency = 440,
                RxFrequencyStr = "440.00000",
                ChType = 0,
                TxFrequency = 440,
                TxFrequencyStr = "440.00000",
                ChName = $"{T("ChName")} 2",
                Index = "2"
            },

             new H1_Channel
            {
                ChNum = 2,
                RealChNum = 0,
                RxFrequency = 440,
                RxFrequencyStr = "440.00000",
                ChType = 1,
                TxFrequency = 440,
                TxFrequencyStr = "440.00000",
                ChName = $"{T("ChName")} 3",
                Index = "3"
            }
         ];
          
        }

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// On the first render only, SetEnumData is started with Task.Run and its task is discarded, so
    /// rendering does not wait for InitData.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                _ = Task.Run(() =>
                {
                    SetEnumData();
                });
            
            }
        }

        public async void SetEnumData()
        {
            InitData();
        }

    /// <summary>
    /// _page is one-based. With _page 3 and PageListLen 20 it skips 40 entries and takes the next
    /// 20, then refreshes tones for that slice.
    /// </summary>
    private void PageChanged()
    {
        PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        SetToneByPageList();
    }

    private void OnAdd()
    {
        // The count covers every entry in List_Model, so at 4002 entries the add stops with an
        // error message and nothing changes.
        if (List_Model.Count >= 4000 + 2)
        {
            ShowMsgInfo(T("ChannelOutOfRange"), AlertTypes.Error);
            return;
        }

        IsEdit = false;
        var index = 1;
        var item = new H1_Channel();

        // When any entry has ChType 1, the new channel starts as a clone of the last such entry
        // and inherits its settings; otherwise it starts blank. The fields set below then
        // overwrite name, numbers and frequencies.
        if (List_Model.Any(l => l.ChType == 1))
            item = List_Model.Last(l => l.ChType == 1).TryDeepClone();

        // Index is taken before Add, so with 5 entries (ChNum 0–4) the new item gets Index "4" and
        // ChNum 5, which matches the ChNum − 1 labelling used at load.
        item.Index =(List_Model.Count-1).ToString();
        item.ChNum = List_Model.Max(l => l.ChNum) + 1;

        List_Model.Add(item);
        // Finds the smallest free "CH-NN" name starting at 1: if CH-01 and CH-02 exist, the result
        // is CH-03. Numbers from 100 on are not padded, giving "CH-100". The new item is already
        // in the list here, so a cloned name counts as taken.
        while (index <= List_Model.Count && List_Model.Any(l => l.ChName != null && l.ChName.Equals("CH-" + index.ToString().PadLeft(2, '0'))))
        {
            index++;
        }

        // Finds the lowest RealChNum not yet used, starting at 0. With 0, 1 and 3 in use it picks
        // 2, and ShowChNum becomes the one-based "3".
        var realIndex = 0;
        while (realIndex <= List_Model.Count && List_Model.Any(l => l.RealChNum.HasValue && l.RealChNum.Equals(realIndex)))
        {
            realIndex++;
        }

        item.RealChNum = realIndex;
        item.ShowChNum = (realIndex+1).ToString();
        item.ChName = "CH-" + index.ToString().PadLeft(2, '0');
        // Frequencies are reset to 440 even when the item was cloned, and IsEdit is cleared so the
        // new row does not open in inline edit.
        item.RxFrequency = 440;
        item.RxFrequencyStr = "440.00000";
        item.TxFrequency = 440;
        item.TxFrequencyStr = "440.00000";
        item.IsEdit = false;
        SaveConfig();
    }

    /// <summary>
    /// Sets PageType 1 on the dialog before ShowChannelEdit fills and opens it with the chosen row.
    /// </summary>
    private void EditItem(H1_Channel item)
    {
        IsEdit = true;

        CurrentItem = item;

        ChannelEdit.PageType = 1;
        ShowChannelEdit();
    }

    /// <summary>
    /// Requires CurrentItem to be set. The dialog gets a TryDeepClone copy of the row, but every
    /// option list and channelList are passed as the same list instances held here.
    /// </summary>
    void ShowChannelEdit()
    {
        ChannelEdit.Model = CurrentItem.TryDeepClone();
        ChannelEdit.ChTypeList = ChTypeList;
        ChannelEdit.PowerList = PowerList;
        ChannelEdit.BandWidthList = BandWidthList;
      
        ChannelEdit.TXContactNameTypeList = TXContactNameTypeList;
        ChannelEdit.LocalContactList = LocalContactList;
        ChannelEdit.ImportContactList = ImportContactList;

        ChannelEdit.RadioIDList = RadioIDList;
        ChannelEdit.OptionSignalList = OptionSignalList;

        ChannelEdit.DecSubToneList = DecSubToneList;
        ChannelEdit.EncSubToneList = EncSubToneList;

        ChannelEdit.ScanList = ScanList;

        ChannelEdit.TXTimeoutTimeList = TxTimeoutTimeList;
        ChannelEdit.PTTIDList = PTTIDList;

        ChannelEdit.RXSignalingSystemList = RXSignalingSystemList;
        ChannelEdit.TXSignalingSystemList = TXSignalingSystemList;

        ChannelEdit.RxSqlModeList = RxSqlModeList;
        ChannelEdit.MoniSqlModeList = MoniSqlModeList;
        ChannelEdit.ChChangeSqlModeList = ChChangeSqlModeList;
        ChannelEdit.SqlLevelList = SqlLevelList;

        ChannelEdit.AnaAlarmSysList = AnaAlarmSysList;
        ChannelEdit.RstModeList = RstModeList;
        ChannelEdit.EmergencySystemList = EmergencySystemList;

        ChannelEdit.ColorCodeList = ColorCodeList;

        ChannelEdit.SlotOperationList = SlotOperationList;

        ChannelEdit.DMRModeList = DMR_ModeList;

        ChannelEdit.RxGroupList = RxGroupList;

        ChannelEdit.EncryptTypeList = EncryptTypeList;
        ChannelEdit.EncryptKeyList = EncryptKeyList;

        ChannelEdit.channelList = List_Model;

        ChannelEdit.ShowDlg();
    }

    private async Task DeleteItem(H1_Channel item)
    {
        // This local bool hides the `dialog` property inside this method.
        var dialog = await WarnDlg.Show(T("DeleteChannelTip"), "");

        if (dialog)
        {
            List_Model.Remove(item);

            // When removing the last row leaves the list empty, OnAdd runs before SaveConfig.
            if (List_Model.Count == 0)
            {
                OnAdd();
            }

            SaveConfig();
        }
    }

    /// <summary>
    /// Copies the display name for the selected ChType when the Id is found, and leaves it
    /// unchanged otherwise. Any ChType of 1 or more forces BandWidth to 0.
    /// </summary>
    private void ChTypeOnChange(H1_Channel item)
    {
        if (ChTypeList.Any(l => l.Id.Equals(item.ChType)))
        {
            item.ChTypeName = ChTypeList.First(l => l.Id.Equals(item.ChType)).Name;
        }
        if (item.ChType >= 1)
        {
            item.BandWidth = 0;
        }
    }

    /// <summary>
    /// Same lookup as ChTypeOnChange, for Power; an unknown Id leaves PowerName as it was.
    /// </summary>
    private void PowerOnChange(H1_Channel item)
    {
        if (PowerList.Any(l => l.Id.Equals(item.Power)))
        {
            item.PowerName = PowerList.First(l => l.Id.Equals(item.Power)).Name;
        }
    }

    /// <summary>
    /// Same lookup, for BandWidth.
    /// </summary>
    private void BandWidthOnChange(H1_Channel item)
    {
        if (BandWidthList.Any(l => l.Id.Equals(item.BandWidth)))
        {
            item.BandWidthName = BandWidthList.First(l => l.Id.Equals(item.BandWidth)).Name;
        }
    }

    /// <summary>
    /// A null selection is ignored and the previous contact is kept. Unlike the other handlers, an
    /// unmatched Id or a null TXContactNameList sets the name to an empty string.
    /// </summary>
    private async void TXContactNameOnChange(int? item, H1_Channel model)
    {
        if (item == null) return;

        model.TXContactName = item;

        model.TXContactNameName = TXContactNameList != null && TXContactNameList.Any(l => l.Id.Equals(item)) ? TXContactNameList.First(l => l.Id.Equals(item)).Name : "";
    }

    async void TXContactNameOnInput(string str)
    {
        
    }

    private async void TXContactNameOnBlur(string str)
    {
        
    }
    
    #region 扩展功能
    /// <summary>
    /// Same Id-to-name lookup, for RadioID.
    /// </summary>
    private void RadioIDOnChange(H1_Channel item)
    {
        if (RadioIDList.Any(l => l.Id.Equals(item.RadioID)))
        {
            item.RadioIDName = RadioIDList.First(l => l.Id.Equals(item.RadioID)).Name;
        } 
    }

    /// <summary>
    /// Same Id-to-name lookup, for OptionSignal.
    /// </summary>
    private void OptionSignalOnChange(H1_Channel item)
    {
        if (OptionSignalList.Any(l => l.Id.Equals(item.OptionSignal)))
        {
            item.OptionSignalName = OptionSignalList.First(l => l.Id.Equals(item.OptionSignal)).Name;
        }
    }
    #endregion

    /// <summary>
    /// Only one row is in inline edit at a time, with rows compared by ChNum. Double-clicking the
    /// row already being edited returns early, but CurrentItem is still updated.
    /// </summary>
    private void DoubleClickRow(H1_Channel item)
    {
        CurrentItem = item;

        var oldItem = List_Model.FirstOrDefault(l => l.IsEdit);

        if (oldItem != null && oldItem.ChNum == item.ChNum)
        {
            return;
        }
        if (oldItem != null)
        {
            oldItem.IsEdit = false;
        }

        item.IsEdit = true;
        StateHasChanged();
    }

    private void ValidateAlias(H1_Channel item)
    {
        // SubstringByBytes limits ChName to 16.
        item.ChName = SubstringByBytes(item.ChName, 16);
    }

    private void AliasOnBlur(H1_Channel item)
    {
        // An empty name is replaced by T("ChName") followed by the smallest free number from 0. If
        // "<name> 0" and "<name> 1" exist, the result is "<name> 2".
        if (string.IsNullOrEmpty(item.ChName))
        {
            var index = 0;
            string name = T("ChName");

            while (index <= List_Model.Count && List_Model.Any(l => l.ChName != null && l.ChName.Equals($"{name} {index}")))
            {
                index++;
            }

            item.ChName = $"{name} {index}";
        }

        else
        {
            // A name shared with another channel, compared by ChNum, only raises an error message;
            // the name itself is kept.
            if (List_Model.Any(l => l.ChName.Equals(item.ChName) && !l.ChNum.Equals(item.ChNum)))
            {
                ShowMsgInfo(T("ChannelNameSameError"), AlertTypes.Error);
            }
        }
    }

    private void RxNumOnIput(H1_Channel item)
    {
        
        item.RxFrequencyStr = GetNumStr(item.RxFrequencyStr);
    }

    private void TxNumOnIput(H1_Channel item)
    {
        item.TxFrequencyStr = GetNumStr(item.TxFrequencyStr);
    }

    /// <summary>
    /// Keeps only digits and dots and cuts a fraction longer than five digits. For example,
    /// "438.1234567MHz" becomes "438.1234567" and then "438.12345".
    /// </summary>
    public string GetNumStr(string str)
    {
        var str1 = Regex.Replace(str, "[^0-9.]", "");

        var parts = str1.Split(".");

        if (parts.Length > 1)
        {
            if (parts[1].Length > 5)
            {
                // Keeps the integer part, the dot and five fraction digits.
                str1 = str1[..(parts[0].Length + 6)];
            }
        }

        return str1;
    }

    /// <summary>
    /// An empty string leaves both frequencies untouched. A null result from ValidateFreNum prints
    /// as "0.00000" through GetValueOrDefault. Each accepted RX value also overwrites TX.
    /// </summary>
    private void ValidateRxNum(H1_Channel item)
    {
        if (!string.IsNullOrEmpty(item.RxFrequencyStr))
        {
            item.RxFrequency = ValidateFreNum(item.RxFrequencyStr);
            item.RxFrequencyStr = item.RxFrequency.GetValueOrDefault().ToString("F5");
            item.TxFrequency = item.RxFrequency;
            item.TxFrequencyStr = item.RxFrequencyStr; //频率同时修改 
        }
    }

    /// <summary>
    /// Unlike ValidateRxNum, this changes only the TX fields.
    /// </summary>
    private void ValidateTxNum(H1_Channel item)
    {
        if (!string.IsNullOrEmpty(item.TxFrequencyStr))
        {
            item.TxFrequency = ValidateFreNum(item.TxFrequencyStr);
            item.TxFrequencyStr = item.TxFrequency.GetValueOrDefault().ToString("F5");
        }
    }

    /// <summary>
    /// Using the bands 136–174 and 400–480: 100 gives 136, 500 gives 480, 150 is returned
    /// unchanged, and unparseable text gives 136. The result is null only when RXList is null.
    /// </summary>
    private double? ValidateFreNum(string freStr)
    {
        var parsed = double.TryParse(freStr, out var freq);

        if (parsed && RXList != null)
        {
            if (freq < RXList.Min(l => l.RXLoFreqRangValue))
            {
                return RXList.Min(l => l.RXLoFreqRangValue);
            }

            if (freq > RXList.Max(l => l.RXHiFreqRangValue))
            {
                return RXList.Max(l => l.RXHiFreqRangValue);
            }

            if (RXList.Any(l => l.RXHiFreqRangValue >= freq && l.RXLoFreqRangValue <= freq))
            {
                return freq;
            }
            else
            {
                // Gap case. nearestAbove is the start of the nearest band above and nearestBelow is
                // the end of the nearest band below. With bands 136–174 and 400–480, an input of 300
                // is 126 from 174 and 100 from 400, so 400 is returned. Equal distances go to the
                // upper band.
                var bandsAbove = RXList.FindAll(l => freq < l.RXLoFreqRangValue);
                var nearestAbove = bandsAbove?.Min(l => l.RXLoFreqRangValue) ?? 0;
                var bandsBelow = RXList.FindAll(l => freq > l.RXHiFreqRangValue);
                var nearestBelow = bandsBelow?.Max(l => l.RXHiFreqRangValue) ?? 0;

                if ((nearestAbove - freq) > (freq - nearestBelow))
                {
                    return nearestBelow;
                }
                else
                {
                    return nearestAbove;
                } 
            }
        }
        else if (RXList != null)
        {
            return RXList.Min(l => l.RXLoFreqRangValue);
        }

        return null;
    }

    /// <summary>
    /// Rebuilds both tone lists with the same contents: an entry named by T("关") with Id 0, then
    /// each tone at position i with Id i + 1, so the first tone has Id 1.
    /// </summary>
    private void GetDecSubToneList()
    {
        DecSubToneList = new(){ new() { Name = T("关"), Id = 0,}, };
        EncSubToneList = new() { new() { Name = T("关"), Id = 0, }, };

        var tones = ComboboxData.ChannelDecSubToneList;
        for (int i = 0; i < tones.Count; i++)
        {
            DecSubToneList.Add(new() { Name = tones[i], Id = i + 1, });
            EncSubToneList.Add(new() { Name = tones[i], Id = i + 1, });
        }
    }

    private void GetEncSubToneList()
    {
       
    }

    /// <summary>
    /// Clears and refills both contact lists. ImportContactList is filled from "H1_DMRContact" and
    /// LocalContactList from "H1_FavoriteContact", each using CallAlias as the name and the
    /// one-based position as Id. A missing key or a wrong type leaves that list empty.
    /// </summary>
    private async Task GetDMRContact()
    {
       ImportContactList.Clear(); LocalContactList.Clear();

       List<H1_DMRContact> dmrObj = null;

       if (H1Cps.H1_Table.ContainsKey("H1_DMRContact"))
            dmrObj = H1Cps.H1_Table["H1_DMRContact"] as List<H1_DMRContact>;

        if (dmrObj != null && dmrObj.Any())
        {
            for (int i = 0; i < dmrObj.Count; i++)
            {
                var l = new ComBoboxType
                {
                    Name = dmrObj[i].CallAlias,
                    Id = i + 1,
                };
                ImportContactList.Add(l);
            }
        }

       List<H1_DMRContact> contactObj = null;

       if (H1Cps.H1_Table.ContainsKey("H1_FavoriteContact"))
            contactObj = H1Cps.H1_Table["H1_FavoriteContact"] as List<H1_DMRContact>;

        if (contactObj != null && contactObj.Any())
        {
            for (int i = 0; i < contactObj.Count; i++)
            {
                var l = new ComBoboxType
                {
                    Name = contactObj[i].CallAlias,
                    Id = i + 1,
                };
                LocalContactList.Add(l);
            }
        }
    }

    private void OnScroll(EventArgs e)
    {
    }
}
