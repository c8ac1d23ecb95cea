/*
 * Code-behind for a modal that edits one NR40 channel held in Model. The parent passes in option
 * lists and RX and TX band ranges as parameters. ShowDlg works out the derived lists and values
 * from Model and then opens the dialog. Change handlers keep dependent lists and display strings
 * in step with the user's choices: sub-tone lists are filtered by tone type, and the receive
 * signalling list is rebuilt from the shared NR40_Table according to OptionSignal. Typed
 * frequencies are cut to five decimals and moved into the band ranges, and OnSave checks the name
 * and frequencies before handing Model to OnDataChanged and closing through OnCancel.
 */
using BlazorComponent;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.List;
using NR40_Channel = ZentaRo.Model.Spec.NR40_Channel;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class ChannelEdit : ProComponentBase
    {
        [Parameter]
        public int PageType { get; set; }
        [Parameter]
        public EventCallback<NR40_Channel> OnDataChanged { get; set; }
        /// <summary>
        /// Receive band ranges; ValidateRxNum clamps and snaps RxFrequency to their
        /// RXLoFreqRangValue and RXHiFreqRangValue edges.
        /// </summary>
        [Parameter]
        public List<NR40_FreqRang>? RXList { get; set; }
        /// <summary>
        /// Transmit band ranges, whose TXLoFreqRangValue and TXHiFreqRangValue edges ValidateTxNum
        /// uses the same way.
        /// </summary>
        [Parameter]
        public List<NR40_FreqRang>? TXList { get; set; }
        [Parameter]
        public List<LinkageComBoboxType>? ChTypeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? PowerList { get; set; }
        [Parameter]
        public List<ComBoboxType>? BandWidthList { get; set; }
        private List<ComBoboxType>? BandWidths { get; set; }
        [Parameter]
        public List<ComBoboxType>? TXContactNameList { get; set; }
        [Parameter]
        public List<ComBoboxType>? RadioIDList { get; set; }
        [Parameter]
        public List<ComBoboxType>? OptionSignalList { get; set; }
        [Parameter]
        public List<ComBoboxType>? DecSubToneList { get; set; }
        [Parameter]
        public List<ComBoboxType>? EncSubToneList { get; set; }
        [Parameter]
        public List<ComBoboxType>? ScanList { get; set; }
        [Parameter]
        public List<ComBoboxType>? TXTimeoutTimeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? PTTIDList { get; set; }
        [Parameter]
        public List<ComBoboxType>? RXSignalingSystemList { get; set; }
        [Parameter]
        public List<ComBoboxType>? TXSignalingSystemList { get; set; }
        [Parameter]
        public List<ComBoboxType>? RxSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? MoniSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? ChChangeSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? SqlLevelList { get; set; }
        [Parameter]
        public List<ComBoboxType>? AnaAlarmSysList { get; set; }
        [Parameter]
        public List<ComBoboxType>? RstModeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? EmergencySystemList { get; set; }
        [Parameter]
        public List<ComBoboxType>? ColorCodeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? SlotOperationList { get; set; }
        [Parameter]
        public List<ComBoboxType>? DMRModeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? RxGroupList { get; set; }
        [Parameter]
        public List<ComBoboxType>? EncryptTypeList { get; set; }
        [Parameter]
        public List<ComBoboxType>? EncryptKeyList { get; set; }
        [Parameter]
        public List<VirtualItem<string>>? TXContactNames { get; set; }
        [Parameter]
        public List<ComBoboxType>? TXContactNameTypeList { get; set; }
        [Parameter]
        public List<NR40_Channel> channelList { get; set; }
        /// <summary>
        /// Visibility flag for the dialog: ShowDlg sets it true and OnCancel sets it false, and
        /// each then calls StateHasChanged so the view renders again.
        /// </summary>
        private bool dialog { get; set; }
        public async void ShowDlg()
        {
            // These steps run before dialog is set, so the first render already shows filtered
            // sub-tone lists and checked frequencies. DecSubToneTypeOnChange and
            // EncSubToneTypeOnChange filter by the tone types on Model, so they come after the two
            // Set calls.
            SetDecSubToneType();
            SetEncSubToneType();
            DecSubToneTypeOnChange();
            EncSubToneTypeOnChange();
            // Model is the copy of the chosen channel that the page set before calling, and
            // every step here reads it.
            SetColorCode();
            SetReStartTime();
            SetAnaAlarmSys();
            // Stored frequency strings go through the same band check as typed input, so a saved
            // value outside the ranges is shown already moved to the nearest edge.
            ValidateRxNum();
            ValidateTxNum();
            SetDMS_GPS();
            SetSqlMode();
            SetDMRSelectIDType();
            dialog = true;
            StateHasChanged();
        }
        /// <summary>
        /// Rebuilds RXSignalingSystemList from the DTMF systems in NR40_Table. Entry 0 is always
        /// None and item i gets Id i + 1, so a chosen Id minus one is the index in the source list.
        /// If the table entry is not a List&lt;NR40_DTMFSystem&gt;, only None remains.
        /// </summary>
        private void GetDTMFSystemList()
        {
            RXSignalingSystemList = new List<ComBoboxType>() { new ComBoboxType() { Name = "None", Id = 0 } };
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DTMFSystemList"] is List<NR40_DTMFSystem> list)
            {
                if (list != null && list.Any())
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        RXSignalingSystemList.Add(new ComBoboxType()
                        {
                            Name = list[i].Alias,
                            Id = i + 1
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Same shape as GetDTMFSystemList, built over the 2-tone systems and naming each entry by
        /// SystemAlias.
        /// </summary>
        private void GetTone2List()
        {
            RXSignalingSystemList = new List<ComBoboxType>() { new ComBoboxType() { Name = "None", Id = 0 } };
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_Tone2SysList"] is List<NR40_2ToneSystem> list)
            {
                if (list != null && list.Any())
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        RXSignalingSystemList.Add(new ComBoboxType()
                        {
                            Name = list[i].SystemAlias,
                            Id = i + 1
                        }
                        );
                    }
                }
            }
        }
        /// <summary>
        /// Same again for the 5-tone list; with three systems the result is None with Id 0, then
        /// Ids 1, 2 and 3.
        /// </summary>
        private void GetTone5List()
        {
            RXSignalingSystemList = new List<ComBoboxType>() { new ComBoboxType() { Name = "None", Id = 0 } };
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_Tone5List"] is List<NR40_5ToneInfo> list)
            {
                if (list != null && list.Any())
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        RXSignalingSystemList.Add(new ComBoboxType()
                        {
                            Name = list[i].SystemAlias,
                            Id = i + 1,
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Narrows DecSubToneList into DecSubTones by Model.DecSubToneType, using name patterns.
        /// Type 0 gives only OFF, 1 every name not starting with D except OFF, 2 names starting
        /// with D and ending with N, and 3 names starting with D and ending with I. Any other type
        /// leaves DecSubTones as it was.
        /// </summary>
        private void DecSubToneTypeOnChange()
        {
            // With no source list the choice falls back to OFF alone, whatever the type.
            if (DecSubToneList is null)
            {
                DecSubTones = new List<ComBoboxType>() {
                          new ComBoboxType() { Name = T("OFF"),Id= 0 }
                };
                return;
            }
            if (Model?.DecSubToneType == 0)
            {
                DecSubTones = new List<ComBoboxType>() {
                          new ComBoboxType() { Name = T("OFF"),Id= 0 }
                };
                return;
            }
            if (Model?.DecSubToneType == 1)
            {
                // Example: from OFF, A1, D1N and D1I, type 1 keeps A1, type 2 keeps D1N and type 3
                // keeps D1I.
                DecSubTones = DecSubToneList.FindAll(l => !l.Name.StartsWith("D") && !l.Name.Equals(T("OFF")));
                return;
            }
            if (Model?.DecSubToneType == 2)
            {
                DecSubTones = DecSubToneList.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("N"));
                return;
            }
            if (Model?.DecSubToneType == 3)
            {
                DecSubTones = DecSubToneList.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("I"));
                return;
            }
        }
        /// <summary>
        /// Copies the Name of the DecSubTones entry whose Id equals Model.DecSubTone into
        /// DecSubToneStr, or an empty string when none matches. It searches the filtered list, so
        /// the type filter must already have run. A null DecSubTone leaves DecSubToneStr unchanged.
        /// </summary>
        private void DecSubToneOnChange()
        {
            if (Model is not null)
            {
                if (Model.DecSubTone is not null)
                {
                    Model.DecSubToneStr = DecSubTones.Find(l => { return l.Id.Equals(Model.DecSubTone); })?.Name ?? "";
                }
            }
        }
        /// <summary>
        /// Mirrors DecSubToneTypeOnChange for the encode side: it fills EncSubTones from
        /// EncSubToneList by Model.EncSubToneType, with the same name rules and the same OFF
        /// fallback.
        /// </summary>
        public void EncSubToneTypeOnChange()
        {
            if (EncSubToneList is null)
            {
                EncSubTones = new List<ComBoboxType>() {
                          new ComBoboxType() { Name = T("OFF"),Id= 0 }
                };
                return;
            }
            if (Model?.EncSubToneType == 0)
            {
                EncSubTones = new List<ComBoboxType>() {
                          new ComBoboxType() { Name = T("OFF"),Id= 0 }
                };
                return;
            }

            if (Model?.EncSubToneType == 1)
            {
                EncSubTones = EncSubToneList.FindAll(l => !l.Name.StartsWith("D") && !l.Name.Equals(T("OFF")));
                return;
            }
            if (Model?.EncSubToneType == 2)
            {
                EncSubTones = EncSubToneList.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("N"));
                return;
            }
            if (Model?.EncSubToneType == 3)
            {
                EncSubTones = EncSubToneList.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("I"));
            }
        }
        /// <summary>
        /// Encode counterpart of DecSubToneOnChange, writing EncSubToneStr from the filtered
        /// EncSubTones.
        /// </summary>
        private void EncSubToneOnChange()
        {
            if (Model is not null)
            {
                if (Model.EncSubTone is not null)
                {
                    Model.EncSubToneStr = EncSubTones.Find(l => { return l.Id.Equals(Model.EncSubTone); })?.Name ?? "";
                }
            }
        }
        /// <summary>
        /// Checks run in order and stop at the first failure with an error message, leaving the
        /// dialog open and Model unsent.
        /// </summary>
        private void OnSave()
        {
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ChannelList"] is List<NR40_Channel> list)
            {
                // A clash counts only with a channel of another ChNum, so saving a channel under
                // its own unchanged name passes.
                if (list != null && list.Any(l => l.ChName.Equals(Model.ChName) && !l.ChNum.Equals(Model.ChNum)))
                {
                    ShowMsgInfo(T("ChannelNameSameError"), AlertTypes.Error);
                    return;
                }
            }

            if (string.IsNullOrEmpty(Model.RxFrequencyStr))
            {
                ShowMsgInfo(T("ChannelRXNULL"), AlertTypes.Error);
                return;
            }
            if (string.IsNullOrEmpty(Model.TxFrequencyStr))
            {
                ShowMsgInfo(T("ChannelTXNULL"), AlertTypes.Error);
                return;
            }
            // The callback is started but not awaited, so OnCancel closes the dialog right after
            // the parent is handed Model.
            OnDataChanged.InvokeAsync(Model);
            OnCancel();
        }
        /// <summary>
        /// Closes the dialog and sets AppState.ScreenWidth and ScreenHeight to 600 by 500. It then
        /// renders, waits 100 ms and calls the base OnInitialized.
        /// </summary>
        private async void OnCancel()
        {
            dialog = false;
            AppState.ScreenWidth = 600;
            AppState.ScreenHeight = 500;

            StateHasChanged();
            await Task.Delay(100);
            base.OnInitialized();

        }
        /// <summary>
        /// Rewrites the RX text on each input so only digits and dots, with at most five decimals,
        /// remain.
        /// </summary>
        private void RxNumOnIput()
        {
            Model.RxFrequencyStr = GetNumStr(Model.RxFrequencyStr);

        }
        /// <summary>
        /// TX counterpart of RxNumOnIput, passing TxFrequencyStr through GetNumStr.
        /// </summary>
        private void TxNumOnIput()
        {
            Model.TxFrequencyStr = GetNumStr(Model.TxFrequencyStr);
        }
        /// <summary>
        /// Strips every character except digits and dots. If the part after the first dot is longer
        /// than five characters, it keeps the integer part, the dot and five more characters.
        /// Example: 12a3.4567891 becomes 123.4567891, whose fraction has 7 characters, so
        /// Substring(0, 3 + 6) gives 123.45678. With two dots, as in 1.2.345678, strs[1] holds 1
        /// character, so nothing is cut.
        /// </summary>
        public string GetNumStr(string str)
        {
            str = Regex.Replace(str, "[^0-9.]", "");
            string[] strs = str.Split(".");
            if (strs.Length > 1)
            {
                if (strs[1].Length > 5)
                {
                    str = str.Substring(0, strs[0].Length + 6);
                }
            }
            return str;
        }
        /// <summary>
        /// Does nothing if RxFrequencyStr does not parse as a double. Otherwise it keeps the value,
        /// raises it to the lowest lower edge when it is below every range, or lowers it to the
        /// highest upper edge when it is above every range. A value in a gap between ranges moves
        /// to the nearest edge. Each branch rewrites the string with five decimals, and with RXList
        /// null the parsed value is kept.
        /// </summary>
        private void ValidateRxNum()
        {
            if (double.TryParse(Model.RxFrequencyStr, out double RxFrequency))
            {
                if (RXList is null)
                {
                    Model.RxFrequency = RxFrequency;
                    Model.RxFrequencyStr = RxFrequency.ToString("F5");
                    return;
                }
                if (RxFrequency < RXList.Min(l => l.RXLoFreqRangValue))
                {
                    Model.RxFrequency = RXList.Min(l => l.RXLoFreqRangValue);
                    Model.RxFrequencyStr = ((double)Model.RxFrequency).ToString("F5");
                    return;
                }
                if (RxFrequency > RXList.Max(l => l.RXHiFreqRangValue))
                {
                    Model.RxFrequency = RXList.Max(l => l.RXHiFreqRangValue);
                    Model.RxFrequencyStr = ((double)Model.RxFrequency).ToString("F5");
                    return;
                }
                // A value inside any one range, edges included, is kept as typed.
                if (RXList.Any(l => l.RXHiFreqRangValue >= RxFrequency && l.RXLoFreqRangValue <= RxFrequency))
                {
                    Model.RxFrequency = RxFrequency;
                    Model.RxFrequencyStr = RxFrequency.ToString("F5");
                    return;
                }
                // Here the value lies strictly between ranges, so add is the nearest lower edge
                // above it and or the nearest upper edge below it. Both filtered lists hold at
                // least one range, because the value passed the overall min and max checks.
                double add = RXList.FindAll(l => RxFrequency < l.RXLoFreqRangValue)?.Min(l => l.RXLoFreqRangValue) ?? 0;
                double or = RXList.FindAll(l => RxFrequency > l.RXHiFreqRangValue)?.Max(l => l.RXHiFreqRangValue) ?? 0;
                // A tie goes to the lower edge, because only a strictly smaller upper distance
                // picks add. Example: 200 is 200 from 400 and 26 from 174, so it snaps to 174.
                if (add - RxFrequency < RxFrequency - or)
                {
                    Model.RxFrequency = add;
                    Model.RxFrequencyStr = add.ToString("F5");
                }
                else
                {
                    Model.RxFrequency = or;
                    Model.RxFrequencyStr = or.ToString("F5");
                }
            }
        }
        private void ValidateTxNum()
        {
            // Mirrors ValidateRxNum using the TX band edges. A tie between the two nearest edges
            // also snaps to the lower one.
            if (double.TryParse(Model.TxFrequencyStr, out double value))
            {
                if (RXList is null)
                {
                    Model.TxFrequency = value;
                    Model.TxFrequencyStr = value.ToString("F5");
                    return;
                }
                if (value < TXList.Min(l => l.TXLoFreqRangValue))
                {
                    Model.TxFrequency = TXList.Min(l => l.TXLoFreqRangValue);
                    Model.TxFrequencyStr = ((double)Model.TxFrequency).ToString("F5");
                    return;
                }
                if (value > TXList.Max(l => l.TXHiFreqRangValue))
                {
                    Model.TxFrequency = TXList.Max(l => l.TXHiFreqRangValue);
                    Model.TxFrequencyStr = ((double)Model.TxFrequency).ToString("F5");
                    return;
                }
                if (TXList.Any(l => l.TXHiFreqRangValue >= value && l.TXLoFreqRangValue <= value))
                {
                    Model.TxFrequency = value;
                    Model.TxFrequencyStr = value.ToString("F5");
                    return;
                }
                double add = TXList.FindAll(l => value < l.TXLoFreqRangValue)?.Min(l => l.TXLoFreqRangValue) ?? 0;
                double or = TXList.FindAll(l => value > l.TXHiFreqRangValue)?.Max(l => l.TXHiFreqRangValue) ?? 0;
                if (add - value < value - or)
                {
                    Model.TxFrequency = add;
                    Model.TxFrequencyStr = add.ToString("F5");
                }
                else
                {
                    Model.TxFrequency = or;
                    Model.TxFrequencyStr = or.ToString("F5");
                }
            }
        }
        /// <summary>
        /// Clamps AdjFrequency to -1250..1250, then rounds it to a multiple of 10, with halves
        /// going away from zero after the cast to int. The C# remainder keeps the sign of the
        /// value: 1235 gives unit 5 and data 123, so 1240; -1235 gives unit -5 and data -123, so
        /// -1240; 14 gives 10. A clamped value returns at once, since both limits are already
        /// multiples of 10.
        /// </summary>
        private void AdjFrequencyOnBlur()
        {
            if (Model.AdjFrequency is not null)
            {
                if (Model.AdjFrequency < -1250)
                {
                    Model.AdjFrequency = -1250;
                    return;
                }
                if (Model.AdjFrequency > 1250)
                {
                    Model.AdjFrequency = 1250;
                    return;
                }
                int unit = (int)Model.AdjFrequency % 10;
                int data = (int)Model.AdjFrequency / 10;
                if (Model.AdjFrequency > 0)
                {
                    if (unit > 4)
                    {
                        data++;
                    }
                }
                else if (unit < -4)
                {
                    data--;
                }
                Model.AdjFrequency = data * 10;
            }
        }
        /// <summary>
        /// Rebuilds the receive signalling list for the chosen OptionSignal: 0 or 1 uses the DTMF
        /// systems, 2 the 2-tone systems and 3 the 5-tone list. Any other value keeps the current
        /// list. Ids restart at 1 in each list, so the same Id points into a different list after a
        /// switch.
        /// </summary>
        private void OptionSignalOnChange()
        {

            if (Model.OptionSignal == 0 || Model.OptionSignal == 1)
            {
                GetDTMFSystemList();
            }
            else if (Model.OptionSignal == 2)
            {
                GetTone2List();
            }
            else if (Model.OptionSignal == 3)
            {
                GetTone5List();
            }
        }

    }
}
