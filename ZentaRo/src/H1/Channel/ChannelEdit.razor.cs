/*
 * Edits one H1 channel in a dialog. ShowDlg first rebuilds the choice lists that depend on the
 * model: busy lock and bandwidth from the channel type, tone lists from each tone family, and
 * contacts from the contact type. Only then does it open the dialog. While editing, the change
 * handlers copy display names for the chosen ids into the model. The input handlers strip
 * frequency text down to digits and dots, and the blur handlers parse it, pull it into the allowed
 * bands and reformat it. OnSave runs its checks, hands the model to OnDataChanged and closes the
 * dialog.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.H1.Channel
{
    /// <summary>
    /// H1信道编辑框. The page sets Model to a copy of the channel and hands over its choice lists,
    /// then calls ShowDlg; OK gives the edited copy back through OnDataChanged.
    /// </summary>
    public partial class ChannelEdit : ProComponentBase
    {
        [Inject]
        private IPopupService PopupService { get; set; }

        [Parameter]
        public int PageType { get; set; }
        [Parameter]
        public EventCallback<H1_Channel> OnDataChanged { get; set; }
        [Parameter]
        public List<FreqRang> RXList { get; set; }
        [Parameter]
        public List<FreqRang> TXList { get; set; }
        [Parameter]
        public H1_Channel Model { get; set; } = new H1_Channel();
        [Parameter]
        public List<LinkageComBoboxType> ChTypeList { get; set; }
        [Parameter]
        public List<ComBoboxType> PowerList { get; set; }
        [Parameter]
        public List<ComBoboxType> BandWidthList { get; set; }
        [Parameter]
        public List<ComBoboxType> TXContactNameTypeList { get; set; }
        [Parameter]
        public List<ComBoboxType> LocalContactList { get; set; }
        [Parameter]
        public List<ComBoboxType> ImportContactList { get; set; }
        [Parameter]
        public List<ComBoboxType> RadioIDList { get; set; }
        [Parameter]
        public List<ComBoboxType> OptionSignalList { get; set; }
        [Parameter]
        public List<ComBoboxType> DecSubToneList { get; set; }
        [Parameter]
        public List<ComBoboxType> EncSubToneList { get; set; }
        [Parameter]
        public List<ComBoboxType> ScanList { get; set; }
        [Parameter]
        public List<ComBoboxType> TXTimeoutTimeList { get; set; }
        [Parameter]
        public List<ComBoboxType> PTTIDList { get; set; }
        [Parameter]
        public List<ComBoboxType> RXSignalingSystemList { get; set; }
        [Parameter]
        public List<ComBoboxType> TXSignalingSystemList { get; set; }
        [Parameter]
        public List<ComBoboxType> RxSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType> MoniSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType> ChChangeSqlModeList { get; set; }
        [Parameter]
        public List<ComBoboxType> SqlLevelList { get; set; }
        [Parameter]
        public List<ComBoboxType> AnaAlarmSysList { get; set; }
        [Parameter]
        public List<ComBoboxType> RstModeList { get; set; }
        [Parameter]
        public List<ComBoboxType> EmergencySystemList { get; set; }
        [Parameter]
        public List<ComBoboxType> ColorCodeList { get; set; }
        [Parameter]
        public List<ComBoboxType> SlotOperationList { get; set; }
        [Parameter]
        public List<ComBoboxType> DMRModeList { get; set; }
        [Parameter]
        public List<ComBoboxType> RxGroupList { get; set; }
        [Parameter]
        public List<ComBoboxType> EncryptTypeList { get; set; }
        [Parameter]
        public List<ComBoboxType> EncryptKeyList { get; set; }
        [Parameter]
        public List<H1_Channel> channelList { get; set; }

        /// <summary>
        /// Visibility of the dialog; ShowDlg sets it to true and OnCancel sets it back to false.
        /// </summary>
        private bool dialog { get; set; }

        /// <summary>
        /// Busy lock and bandwidth choices follow the channel type.
        /// </summary>
        private List<ComBoboxType> BusyLockList = new List<ComBoboxType>();
        /// <summary>
        /// Set by ChTypeOnChange; if BandWidthList was never passed, an analog channel leaves this
        /// null.
        /// </summary>
        private List<ComBoboxType> BandWidths = new List<ComBoboxType>();

        /// <summary>
        /// Tone families: off, CTCSS, DCS normal ("D…N"), DCS inverted ("D…I").
        /// </summary>
        private List<ComBoboxType> SubToneTypeList = new List<ComBoboxType> {
            new ComBoboxType{Name="None",Id=0},
            new ComBoboxType{Name="11895",Id=1},
            new ComBoboxType{Name="11896",Id=2},
            new ComBoboxType{Name="11897",Id=3},
        };
        /// <summary>
        /// Filtered by GetSubTones for the current tone family; the tone change handlers look names
        /// up only here, so an id outside the family yields an empty name.
        /// </summary>
        private List<ComBoboxType> DecSubTones = new List<ComBoboxType>();
        private List<ComBoboxType> EncSubTones = new List<ComBoboxType>();

        /// <summary>
        /// Local or imported contacts, as the contact type picks.
        /// </summary>
        private List<ComBoboxType> TXContactNames = new List<ComBoboxType>();

        /// <summary>
        /// Must run before every opening, because the lists it rebuilds are private and go stale
        /// when Model is replaced. For a non-analog type, ChTypeOnChange also forces
        /// Model.BandWidth to 0.
        /// </summary>
        public void ShowDlg()
        {
            ChTypeOnChange();
            DecSubToneTypeOnChange();
            EncSubToneTypeOnChange();
            // Picks the list directly rather than calling TXContactNameTypeOnChange, so the stored
            // contact id and name are kept instead of being reset.
            TXContactNames = Model.TXContactNameType == 1 ? ImportContactList : LocalContactList;
            dialog = true;
            StateHasChanged();
        }

        private void OnSave()
        {
            // Names must be unique; the channel itself is told apart by its number.
            if (channelList != null && channelList.Any(l => l.ChName != null && l.ChName.Equals(Model.ChName) && !l.ChNum.Equals(Model.ChNum)))
            {
                ShowMsgInfo(T("ChannelNameSameError"), AlertTypes.Error);
                return;
            }
            // Only emptiness is checked here; ValidateRxNum and ValidateTxNum do the parsing and
            // band snapping on blur.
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
            // Not awaited, so the dialog closes without waiting for the parent's handler to
            // finish.
            OnDataChanged.InvokeAsync(Model);
            OnCancel();
        }

        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }

        private void ChTypeOnChange()
        {
            // With no list or no matching type, BusyLockList keeps whatever it held before.
            var chType = ChTypeList?.Find(l => l.Id.Equals(Model.ChType));
            if (chType?.ChildenList != null)
            {
                BusyLockList = chType.ChildenList;
            }
            // Only an analog channel (type 0) offers both bandwidths; the others work at 12.5 kHz.
            if (Model.ChType == 0)
            {
                BandWidths = BandWidthList;
            }
            else
            {
                BandWidths = BandWidthList?.FindAll(l => l.Id == 0) ?? new List<ComBoboxType>();
                // Resetting here keeps a wide setting from surviving a switch away from analog.
                Model.BandWidth = 0;
            }
        }

        private void DecSubToneTypeOnChange()
        {
            DecSubTones = GetSubTones(DecSubToneList, Model.DecSubToneType);
        }

        private void EncSubToneTypeOnChange()
        {
            EncSubTones = GetSubTones(EncSubToneList, Model.EncSubToneType);
        }

        /// <summary>
        /// The tones of one family; type 0 (or no list) offers only off.
        /// </summary>
        private List<ComBoboxType> GetSubTones(List<ComBoboxType> list, int? type)
        {
            // A null type is not equal to 0, so it falls through to the default arm below, which
            // returns the inverted DCS tones.
            if (list == null || type == 0)
            {
                return new List<ComBoboxType>() { new ComBoboxType() { Name = T("OFF"), Id = 0 } };
            }
            // Type 1 drops Id 0 and every name starting with "D", so the off entry is not repeated
            // among the CTCSS tones.
            return type switch
            {
                1 => list.FindAll(l => l.Id != 0 && !l.Name.StartsWith("D")),
                2 => list.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("N")),
                _ => list.FindAll(l => l.Name.StartsWith("D") && l.Name.EndsWith("I")),
            };
        }

        private void DecSubToneOnChange()
        {
            // An id missing from the filtered list stores an empty string, not a stale name.
            Model.DecSubToneStr = DecSubTones.Find(l => l.Id.Equals(Model.DecSubTone))?.Name ?? "";
        }

        private void EncSubToneOnChange()
        {
            Model.EncSubToneStr = EncSubTones.Find(l => l.Id.Equals(Model.EncSubTone))?.Name ?? "";
        }

        private void TXContactNameTypeOnChange()
        {
            TXContactNames = Model.TXContactNameType == 1 ? ImportContactList : LocalContactList;
            // The model also keeps the chosen list itself alongside the id and names.
            Model.TXContactNameList = TXContactNames;
            Model.TXContactNameTypeName = TXContactNameTypeList?.Find(l => l.Id.Equals(Model.TXContactNameType))?.Name;
            // A new contact type always resets the contact to id 0 and an empty name, since the
            // old id belongs to the other list.
            Model.TXContactName = 0;
            Model.TXContactNameName = "";
        }

        private void TXContactNameOnChange()
        {
            Model.TXContactNameName = TXContactNames?.Find(l => l.Id.Equals(Model.TXContactName))?.Name ?? "";
        }

        private void TalkAroundOnChange()
        {
            // Talk-around and reverse exclude each other.
            if (Model.TalkAround)
            {
                Model.Reverse = false;
            }
            else if (Model.Reverse)
            {
                Model.TalkAround = false;
            }
        }

        private void ValidateAlias()
        {
            // Applied on each edit, so the stored name never exceeds what
            // CommUtil.SubstringByBytes allows for a limit of 16.
            Model.ChName = CommUtil.SubstringByBytes(Model.ChName, 16);
        }

        private void AliasOnBlur()
        {
            // An empty name gets the first free "<ChName> n", from 0.
            if (string.IsNullOrEmpty(Model.ChName))
            {
                // T("ChName") gives the localized prefix. If "<prefix> 0" and "<prefix> 1" are
                // taken, the loop stops at 2. The Count bound caps the search, because at most
                // Count names can be occupied.
                var index = 0;
                string name = T("ChName");
                while (index <= channelList.Count && channelList.Any(l => l.ChName != null && l.ChName.Equals($"{name} {index}")))
                {
                    index++;
                }
                Model.ChName = $"{name} {index}";
                return;
            }
            // Here a duplicate only warns; OnSave is where it blocks saving.
            if (channelList.Any(l => l.ChName != null && l.ChName.Equals(Model.ChName) && !l.ChNum.Equals(Model.ChNum)))
            {
                ShowMsgInfo(T("ChannelNameSameError"), AlertTypes.Error);
            }
        }

        private void RxNumOnIput()
        {
            // Runs on every input, so the field never holds letters or more than five decimals.
            Model.RxFrequencyStr = GetNumStr(Model.RxFrequencyStr);
        }

        private void TxNumOnIput()
        {
            Model.TxFrequencyStr = GetNumStr(Model.TxFrequencyStr);
        }

        /// <summary>
        /// Keeps digits and dots, and at most five digits after the first dot.
        /// </summary>
        private static string GetNumStr(string str)
        {
            // Example: "145.1234567" splits into "145" and "1234567"; seven decimals exceed five,
            // so the text is cut to 3 + 6 = 9 characters, "145.12345". With a second dot, only the
            // text between the first two dots is counted.
            str = Regex.Replace(str ?? "", "[^0-9.]", "");
            var parts = str.Split(".");
            if (parts.Length > 1 && parts[1].Length > 5)
            {
                str = str.Substring(0, parts[0].Length + 6);
            }
            return str;
        }

        private void ValidateRxNum()
        {
            // Text that does not parse leaves both the string and RxFrequency unchanged; "145.5"
            // becomes 145.5 and is shown as "145.50000".
            if (double.TryParse(Model.RxFrequencyStr, out double value))
            {
                // Receive limits come from the RX fields of RXList; with no bands, the parsed
                // value is kept as typed.
                Model.RxFrequency = RXList == null || RXList.Count == 0 ? value
                    : InBands(value, RXList.Select(l => (l.RXLoFreqRangValue, l.RXHiFreqRangValue)).ToList());
                Model.RxFrequencyStr = Model.RxFrequency.Value.ToString("F5");
            }
        }

        private void ValidateTxNum()
        {
            if (double.TryParse(Model.TxFrequencyStr, out double value))
            {
                // Same as receive, but against the TX fields of TXList.
                Model.TxFrequency = TXList == null || TXList.Count == 0 ? value
                    : InBands(value, TXList.Select(l => (l.TXLoFreqRangValue, l.TXHiFreqRangValue)).ToList());
                Model.TxFrequencyStr = Model.TxFrequency.Value.ToString("F5");
            }
        }

        /// <summary>
        /// A frequency inside a band stays; one below or above all bands takes the outer edge; one
        /// between two bands takes the nearer edge, the lower one on a tie. With bands 136–174 and
        /// 400–480, 300 gives 400 and 200 gives 174.
        /// </summary>
        private static double InBands(double value, List<(double Lo, double Hi)> bands)
        {
            // The two outer checks come first, so a value reaching the last step lies between the
            // lowest and highest edges and outside every band. That guarantees both filtered sets
            // below are non-empty.
            if (value < bands.Min(l => l.Lo))
            {
                return bands.Min(l => l.Lo);
            }
            if (value > bands.Max(l => l.Hi))
            {
                return bands.Max(l => l.Hi);
            }
            if (bands.Any(l => l.Lo <= value && value <= l.Hi))
            {
                return value;
            }
            var above = bands.Where(l => value < l.Lo).Min(l => l.Lo);
            var below = bands.Where(l => value > l.Hi).Max(l => l.Hi);
            // With bands 136–174 and 400–480, 287 is 113 from each edge; the comparison is not
            // strictly less, so it gives 174.
            return above - value < value - below ? above : below;
        }

        /// <summary>
        /// Keeps the offset within ±1250 Hz, rounded to 10 Hz (half away from zero).
        /// </summary>
        private void AdjFrequencyOnBlur()
        {
            // A null offset is left null.
            if (Model.AdjFrequency is int adj)
            {
                adj = Math.Clamp(adj, -1250, 1250);
                // Example: 1234 gives 123.4, which rounds to 123 and stores 1230. 1300 is clamped
                // to 1250 first. -15 gives -1.5, which rounds to -2 and stores -20.
                Model.AdjFrequency = (int)Math.Round(adj / 10.0, MidpointRounding.AwayFromZero) * 10;
            }
        }
    }
}
