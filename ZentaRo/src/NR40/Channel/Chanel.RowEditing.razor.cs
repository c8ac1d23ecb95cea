/*
 * Backs an NR40 channel table: it loads the channel list from the shared spec table, adds, edits
 * and deletes rows, and keeps at most one row in inline edit mode. Row changes refresh the display
 * names, and frequency text is cleaned while typing and then moved into the allowed bands.
 * List_Model is the shared state that every handler reads and changes in place. OnInitializedAsync
 * must fill it before any handler runs. Full edits go through the ChannelEdit dialog, which
 * receives a deep copy of CurrentItem together with the option lists it shows.
 */
using BlazorComponent;
using Masa.Blazor;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Utils;
using Mxl.Web.Global;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel : ProComponentBase
    {

        private double? TableHeight { get; set; }

        /// <summary>
        /// Gives "dark" when IsDarkMode is set and "default" otherwise.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";

        private bool IsDarkMode { get; set; }

        /// <summary>
        /// Dialog component reference; ShowChannelEdit loads it with a copied model, the option
        /// lists and the live channel list before calling ShowDlg.
        /// </summary>
        private ChannelEdit ChannelEdit { get; set; }

        /// <summary>
        /// Receive bands used by ValidateRxNum; together their low and high values form the allowed
        /// receive ranges, gaps included.
        /// </summary>
        public List<NR40_FreqRang> RXList { get; set; }

        public List<NR40_FreqRang> TXList { get; set; }

        public bool dialog { get; set; } = false;

        // 弹出框组件
        private ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// 是否加载完
        /// </summary>
        private bool IsLoading { get; set; } = false;

        public ElementReference TableRef { get; set; }

        /// <summary>
        /// Although this is a parameter, OnInitializedAsync replaces it, so rows always come from
        /// the spec table or the one-channel default.
        /// </summary>
        [Parameter]
        public List<NR40_Channel> List_Model { get; set; }

        public List<NR40_Channel> ImportChannelList { get; set; }

        /// <summary>
        /// The slice of List_Model for the current page, rebuilt by PageChanged.
        /// </summary>
        public List<NR40_Channel> PageList { get; set; }

        /// <summary>
        /// The row last chosen by EditItem or DoubleClickRow; ShowChannelEdit hands the dialog a
        /// copy of it.
        /// </summary>
        public NR40_Channel CurrentItem { get; set; }

        /// <summary>
        /// True when editing through EditItem and false after OnAdd.
        /// </summary>
        public bool IsEdit { get; set; } = false;

        /// <summary>
        /// 在组件从父级接收初始参数后调用。
        /// </summary>
        /// <returns></returns>
        protected override Task OnInitializedAsync()
        {
            IsLoading = true;

            // When the table entry is a List<NR40_Channel>, that same list is used by reference,
            // so adds and removes below change the table's list directly. Any other value gives a
            // fresh list holding one channel with ChNum 0.
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ChannelList"] is List<NR40_Channel> channellist)
            {
                List_Model = channellist;
            }
            else
            {
                List_Model = new List<NR40_Channel>() { new NR40_Channel() { ChNum = 0, ChName = T("ChName") + " 1" } };
            }

            List_Model.ForEach(l =>
            {
                // Index is the 1-based display number taken from ChNum; for example, ChNum 0 shows
                // as "1".
                l.Index = (l.ChNum + 1).ToString();
            });

            return base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs SetEnumData on the thread pool once, after the first render, rather than
                // inside the render call.
                Task.Run(() => { SetEnumData(); });
            }
        }

        public async void SetEnumData()
        {
            dialog = false;
            SetEnumDataCompleted();
        }

        private void PageChanged()
        {
            // _page counts from 1, so page 3 with PageListLen 20 skips 40 rows and takes rows
            // 41–60; the last page may hold fewer.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
            SetToneByPageList();
        }

        private void OnAdd()
        {
            // The table holds at most 256 channels; at that count the error is shown and nothing
            // is added.
            if (List_Model.Count >= 256)
            {
                ShowMsgInfo(T("ChannelOutOfRange"), AlertTypes.Error);
                return;
            }
            IsEdit = false;

            var index = 1;

            var item = new NR40_Channel();
            // A new channel copies the settings of the last channel whose ChType is 1, or starts
            // from defaults if there is none; the number, name and frequencies are overwritten
            // below.
            if (List_Model.Any(l => l.ChType.HasValue && l.ChType == 1))
            {
                item = List_Model.Last(l => l.ChType.HasValue && l.ChType == 1).TryDeepClone();
            }

            // Index is computed before Add, so it equals the new count.
            item.Index = (List_Model.Count + 1).ToString();
            // ChNum is one above the current maximum, so it stays unique even after deletes. The
            // first channel of an empty list gets 0.
            item.ChNum = (List_Model.Max(l => l.ChNum) ?? -1) + 1;
            List_Model.Add(item);
            // Finds the lowest free name of the form CH-nn, starting at 1; for example, if CH-01
            // and CH-02 exist, the new row becomes CH-03. At 100 and above the name has three
            // digits.
            while (index <= List_Model.Count && List_Model.Any(l => l.ChName != null && l.ChName.Equals($"CH-{index.ToString().PadLeft(2, '0')}")))
            {
                index++;
            }

            var realIndex = 0;
            // Finds the lowest unused RealChNum starting at 0. A copied RealChNum is already held
            // by its source row, so it is skipped. ShowChNum is that value plus one.
            while (realIndex <= List_Model.Count && List_Model.Any(l => l.RealChNum.HasValue && l.RealChNum.Equals(realIndex)))
            {
                realIndex++;
            }

            item.RealChNum = realIndex;
            item.ShowChNum = (realIndex + 1).ToString();
            item.ChName = $"CH-{index.ToString().PadLeft(2, '0')}";
            // Both frequencies default to 440, and the text form uses the same five decimals as
            // the "F5" format in the validators.
            item.RxFrequency = 440;
            item.RxFrequencyStr = "440.00000";
            item.TxFrequency = 440;
            item.TxFrequencyStr = "440.00000";

            // Saved only after every field of the new row has been set.
            SaveConfig();

        }

        private void EditItem(NR40_Channel item)
        {
            IsEdit = true;

            CurrentItem = item;

            // Sets the dialog's page type before ShowChannelEdit fills the dialog and opens it.
            ChannelEdit.PageType = 1;
            ShowChannelEdit();
        }

        private void ShowChannelEdit()
        {
            // The dialog gets a deep copy, so edits made there don't reach the row through this
            // reference.
            ChannelEdit.Model = CurrentItem.TryDeepClone();

            ChannelEdit.ChTypeList = ChTypeList;
            ChannelEdit.PowerList = PowerList;
            ChannelEdit.BandWidthList = BandWidthList;
            ChannelEdit.TXContactNameList = TXContactNameList;
            ChannelEdit.RadioIDList = RadioIDList;
            ChannelEdit.OptionSignalList = OptionSignalList;
            ChannelEdit.DecSubToneList = DecSubToneList;
            ChannelEdit.EncSubToneList = EncSubToneList;
            ChannelEdit.ScanList = ScanList;
            ChannelEdit.TXTimeoutTimeList = TxTimeoutTimeList;
            ChannelEdit.PTTIDList = PTTIDList;
            //模拟
            ChannelEdit.RXSignalingSystemList = RXSignalingSystemList;
            ChannelEdit.TXSignalingSystemList = TXSignalingSystemList;
            ChannelEdit.RxSqlModeList = RxSqlModeList;
            ChannelEdit.MoniSqlModeList = MoniSqlModeList;
            ChannelEdit.ChChangeSqlModeList = ChChangeSqlModeList;
            ChannelEdit.SqlLevelList = SqlLevelList;
            ChannelEdit.AnaAlarmSysList = AnaAlarmSysList;
            ChannelEdit.RstModeList = RstModeList;
            ChannelEdit.EmergencySystemList = EmergencySystemList;
            //数字
            ChannelEdit.ColorCodeList = ColorCodeList;
            ChannelEdit.SlotOperationList = SlotOperationList;
            ChannelEdit.DMRModeList = DMR_ModeList;
            ChannelEdit.RxGroupList = RxGroupList;
            ChannelEdit.EncryptTypeList = EncryptTypeList;
            ChannelEdit.EncryptKeyList = EncryptKeyList;
            ChannelEdit.ScramblerList = ScramblerList;

            // Passes the live list itself, not a copy.
            ChannelEdit.channelList = List_Model;
            ChannelEdit.ShowDlg();
        }

        private async Task DeleteItem(NR40_Channel item)
        {
            // The row leaves List_Model only if TryDeleteAsync returns true; otherwise the list is
            // unchanged.
            var dSuccess = await CpsHelper.Spec.NR40Cps.TryDeleteAsync(NR40_Table.ChannelData, item);
            if (dSuccess)
            {
                List_Model.Remove(item);
            }
        }

        private void ChTypeOnChange(NR40_Channel item)
        {
            // The display name is refreshed only when the chosen Id exists in ChTypeList;
            // otherwise the old name stays. The Power, BandWidth, RadioID and OptionSignal
            // handlers below work the same way.
            if (ChTypeList.Any(l => l.Id.Equals(item.ChType)))
            {
                item.ChTypeName = ChTypeList.First(l => l.Id.Equals(item.ChType)).Name;
            }

            // A ChType of 1 or higher forces BandWidth to 0; a null ChType compares false and
            // leaves it alone.
            if (item.ChType >= 1)
            {
                item.BandWidth = 0;
            }
        }

        private void PowerOnChange(NR40_Channel item)
        {
            if (PowerList.Any(l => l.Id.Equals(item.Power)))
            {
                item.PowerName = PowerList.First(l => l.Id.Equals(item.Power)).Name;
            }
        }

        private void BandWidthOnChange(NR40_Channel item)
        {
            if (BandWidthList.Any(l => l.Id.Equals(item.BandWidth)))
            {
                item.BandWidthName = BandWidthList.First(l => l.Id.Equals(item.BandWidth)).Name;
            }
        }

        private async void TXContactNameOnChange(NR40_Channel model)
        {
            if (model == null) return;
            // Gives an empty name when the contact list is null, when no contact is chosen, or
            // when no contact matches.
            model.TXContactNameName = (TXContactNames != null && model.TXContactName.HasValue && TXContactNames.Any(l => l.Id.Equals(model.TXContactName))) ? TXContactNames.First(l => l.Id.Equals(model.TXContactName)).Name : "";
        }

        private async void TXContactNameOnInput(string? str)
        {
            await Task.WhenAll(Task.Run(() =>
                {
                    // Narrows the contact choices to names containing the typed text,
                    // case-sensitively. If nothing matches, the full list is shown again.
                    var tempData = TXContactNameList.Where(t => t.Name.Contains(str)).ToList();
                    if (tempData.Count == 0) { tempData = TXContactNameList; }
                    TXContactNames = tempData;
                }));
        }

        private async void TXContactNameOnBlur(string str)
        {
        }

        private void RadioIDOnChange(NR40_Channel item)
        {
            if (RadioIDList.Any(l => l.Id.Equals(item.RadioID)))
            {
                item.RadioIDName = RadioIDList.First(l => l.Id.Equals(item.RadioID)).Name;
            }
        }

        private void OptionSignalOnChange(NR40_Channel item)
        {
            if (OptionSignalList.Any(l => l.Id.Equals(item.OptionSignal)))
            {
                item.OptionSignalName = OptionSignalList.First(l => l.Id.Equals(item.OptionSignal)).Name;
            }
        }

        /// <summary>
        /// 双击行事件
        /// </summary>
        /// <param name="item"></param>
        private void DoubleClickRow(NR40_Channel item)
        {
            CurrentItem = item;
            TXContactNames = TXContactNameList;

            // Only one row may be in inline edit. The previous row is switched off, and
            // double-clicking the row already in edit (same ChNum) returns after CurrentItem and
            // TXContactNames are set.
            var editItem = List_Model.FirstOrDefault(l => l.IsEdit);
            if (editItem != null)
            {
                if (editItem.ChNum == item.ChNum) { return; }

                editItem.IsEdit = false;
            }

            item.IsEdit = true;

            // Re-renders so the row's edit state shows right away.
            StateHasChanged();
        }

        /// <summary>
        /// 控制输入名称长度
        /// </summary>
        /// <param name="item"></param>
        private void ValidateAlias(NR40_Channel item)
        {
            item.ChName = CommUtil.SubstringByBytes(item.ChName, 16);
        }

        private void AliasOnBlur(NR40_Channel item)
        {
            if (string.IsNullOrEmpty(item.ChName))
            {
                // An empty name becomes the localized channel label plus the lowest free number,
                // starting at 0. For example, if "<label> 0" is taken, the row gets "<label> 1".
                var index = 0;
                var name = T("ChName");
                while (index <= List_Model.Count && List_Model.Any(l => l.ChName != null && l.ChName.Equals($"{name} {index}")))
                {
                    index++;
                }

                item.ChName = $"{name} {index}";
            }
            else
            {
                // A duplicate name is found by comparing with rows of a different ChNum; the error
                // is shown, but the duplicate name is kept.
                if (List_Model.Any(l => l.ChName.Equals(item.ChName) && !l.ChNum.Equals(item.ChNum)))
                {
                    ShowMsgInfo(T("ChannelNameSameError"), AlertTypes.Error);
                    return;
                }
            }
        }

        private void RxNumOnIput(NR40_Channel item)
        {
            item.RxFrequencyStr = GetNumStr(item.RxFrequencyStr);
        }

        private void TxNumOnIput(NR40_Channel item)
        {
            item.TxFrequencyStr = GetNumStr(item.TxFrequencyStr);
        }

        public string GetNumStr(string str)
        {
            // Example: "438.1234567MHz" becomes "438.1234567". Its part after the first dot has 7
            // digits, so it is cut to the integer length 3 plus 6 (the dot and five digits),
            // giving "438.12345". Only the part after the first dot is checked.
            var retStr = System.Text.RegularExpressions.Regex.Replace(str, "[^0-9.]", "");

            var arr = retStr.Split(".");
            if (arr.Length > 1 && arr[1].Length > 5)
            {
                retStr = retStr.Substring(0, (arr[0]).Length + 6);
            }

            return retStr;
        }

        private void ValidateRxNum(NR40_Channel item)
        {
            double val = 0;
            // Text that doesn't parse leaves both the number and the text unchanged.
            if (double.TryParse(item.RxFrequencyStr, out val))
            {
                var str = RXList.Min(l => l.RXLoFreqRang);
                //最小频点
                if (val < RXList.Min(l => l.RXLoFreqRangValue))
                {
                    item.RxFrequency = RXList.Min(l => l.RXLoFreqRangValue);
                    item.RxFrequencyStr = item.RxFrequency.Value.ToString("F5");
                    return;
                }

                //最大频点
                if (val > RXList.Max(l => l.RXHiFreqRangValue))
                {
                    item.RxFrequency = RXList.Max(l => l.RXHiFreqRangValue);
                    item.RxFrequencyStr = item.RxFrequency.Value.ToString("F5");
                    return;
                }

                // A value inside any band is kept and reformatted; for example, "440.5" becomes
                // "440.50000".
                if (RXList.Any(l => l.RXHiFreqRangValue >= val && l.RXLoFreqRangValue <= val))
                {
                    item.RxFrequency = val;
                    item.RxFrequencyStr = val.ToString("F5");
                    return;
                }

                //中间频段
                //可用的小值
                var addMin = (RXList.FindAll(l => val < l.RXLoFreqRangValue))?.Min(l => l.RXLoFreqRangValue) ?? 0;

                //可用的大值
                var addMax = (RXList.FindAll(l => val > l.RXHiFreqRangValue))?.Max(l => l.RXHiFreqRangValue) ?? 0;

                // Between two bands: addMin is the lowest band start above val, addMax the highest
                // band end below val; the nearer one is taken, and ties go to addMax. Example with
                // bands 136–174 and 400–480 and val 300: 400−300=100 < 300−174=126, so 400 is chosen.
                if (addMin - val < val - addMax)
                {
                    item.RxFrequency = addMin;
                    item.RxFrequencyStr = addMin.ToString("F5");
                }
                else
                {
                    item.RxFrequency = addMax;
                    item.RxFrequencyStr = addMax.ToString("F5");
                }
            }
        }

        private void ValidateTxNum(NR40_Channel item)
        {
            double val = 0;
            if (double.TryParse(item.TxFrequencyStr, out val))
            {
                // Same steps as ValidateRxNum, using TXList's transmit bands.
                var str = TXList.Min(l => l.TXLoFreqRang);
                //最小频点
                if (val < TXList.Min(l => l.TXLoFreqRangValue))
                {
                    item.TxFrequency = TXList.Min(l => l.TXLoFreqRangValue);
                    item.TxFrequencyStr = item.TxFrequency.Value.ToString("F5");
                    return;
                }

                //最大频点
                if (val > TXList.Max(l => l.TXHiFreqRangValue))
                {
                    item.TxFrequency = TXList.Max(l => l.TXHiFreqRangValue);
                    item.TxFrequencyStr = item.TxFrequency.Value.ToString("F5");
                    return;
                }

                if (TXList.Any(l => l.TXHiFreqRangValue >= val && l.TXLoFreqRangValue <= val))
                {
                    item.TxFrequency = val;
                    item.TxFrequencyStr = val.ToString("F5");
                    return;
                }

                //中间频段
                //可用的小值
                var addMin = (TXList.FindAll(l => val < l.TXLoFreqRangValue))?.Min(l => l.TXLoFreqRangValue) ?? 0;

                //可用的大值
                var addMax = (TXList.FindAll(l => val > l.TXHiFreqRangValue))?.Max(l => l.TXHiFreqRangValue) ?? 0;

                //计算差值对比大小
                if (addMin - val < val - addMax)
                {
                    item.TxFrequency = addMin;
                    item.TxFrequencyStr = addMin.ToString("F5");
                }
                else
                {
                    item.TxFrequency = addMax;
                    item.TxFrequencyStr = addMax.ToString("F5");
                }
            }
        }
    }
}
