/*
 * Builds a radio settings page whose controls are bound to an NR40_SetRadio model. On
 * initialization the model and the receive frequency ranges come from the shared table under
 * CpsHelper.Spec.NR40Cps, and several option lists are filled. BuildRenderTree lays out cards,
 * rows and columns through small helpers, each of which opens a region so its own sequence numbers
 * can restart at zero. Selects write the chosen item Id into the model. The two scan-frequency
 * text boxes filter their text while typing, and on blur they parse, clamp or snap it to the
 * receive ranges, storing both the formatted string and the decimal value.
 */
using Masa.Blazor;
using Mxl.Web.Services;
using Mxl.Web.Global;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BlazorComponent;

namespace ZentaRo.Pages.NR40.Common.Others
{
    [Route("/NR40/CommSetOther3")]
    public class CommSetOther3 : ProComponentBase
    {
        [Inject]
        UtilService UtilSer { get; set; }

        [Inject]
        AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

       

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }




        /// <summary>
        /// Starts as an empty instance so rendering works before initialization. OnInitializedAsync
        /// replaces it with the table's NR40_SetRadio object when the cast succeeds, so edits then
        /// land on that object rather than on this default.
        /// </summary>
        public NR40_SetRadio Model = new NR40_SetRadio();


        /// <summary>
        /// Filled in OnInitializedAsync with Ids 0 through 30, which is 31 entries, each named by
        /// its own number.
        /// </summary>
        private List<ComBoboxType> HoldingTimeList = new List<ComBoboxType>() { };
        /// <summary>
        /// Filled in OnInitializedAsync with Ids 1 through 256, which is 256 entries. Unlike the
        /// holding time list, it has no zero entry.
        /// </summary>
        private List<ComBoboxType> TimedSilenceList = new List<ComBoboxType>() { };
        /// <summary>
        /// For each option list below, the Id is the value written into the bound int? model field
        /// and the Name is passed through T for display, so the order and Id values must match what
        /// the model expects.
        /// </summary>
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() { new ComBoboxType() { Name = "关闭", Id = 0 }, new ComBoboxType() { Name = "开启", Id = 1 } };
        private List<ComBoboxType> ScanningModeList = new List<ComBoboxType>() { new ComBoboxType() { Name ="时间",Id=0 }
                                                                                , new ComBoboxType() { Name = "载波", Id = 1 }
                                                                                , new ComBoboxType() { Name = "搜索", Id = 2 }};
        private List<ComBoboxType> SMSTipsList = new List<ComBoboxType>() {
                                                                    new ComBoboxType() { Name = "无", Id = 0 }
                                                                                , new ComBoboxType() { Name = "响铃", Id = 1 } };
        private List<ComBoboxType> CallRromptList = new List<ComBoboxType>() { 
                                        new ComBoboxType() { Name = "关闭", Id = 0 }
                                        , new ComBoboxType() { Name = "数字", Id = 1 }
                                        , new ComBoboxType() { Name = "模拟", Id = 2 }
                                        , new ComBoboxType() { Name = "数字和模拟", Id = 3 }
                                    };
        private List<ComBoboxType> EliminationModeList = new List<ComBoboxType>() {
                                    new ComBoboxType() { Name = "关闭", Id = 0 }
                                    , new ComBoboxType() { Name = "120°", Id = 1 }
                                    , new ComBoboxType() { Name = "180°", Id = 2 }
                                    , new ComBoboxType() { Name = "240°", Id = 3 }
                                };
        private List<ComBoboxType> NoSignalingList = new List<ComBoboxType>() {
                                    new ComBoboxType() { Name = "关闭", Id = 0 }
                                    , new ComBoboxType() { Name = "55.2Hz", Id = 1 }
                                    , new ComBoboxType() { Name = "259.2Hz", Id = 2 }
                                };

        /// <summary>
        /// These two entries are only a default. OnInitializedAsync replaces them with one entry
        /// per zone when the zone list is non-empty.
        /// </summary>
        private List<ComBoboxType> AreaList =new List<ComBoboxType>() { 
                new ComBoboxType() { Name = "区域1", Id = 0 }
                , new ComBoboxType() { Name = "区域2", Id = 1 }
                 };
        private List<ComBoboxType> LanguageList =new List<ComBoboxType>() { 
                new ComBoboxType() { Name = "中文", Id = 0 }
                , new ComBoboxType() { Name = "英语", Id = 1 }
                 };
        private List<ComBoboxType> SinglePulseList =new List<ComBoboxType>() { 
                new ComBoboxType() { Name = "1000 Hz", Id = 0 }
                , new ComBoboxType() { Name = "1450 Hz", Id = 1 }
                , new ComBoboxType() { Name = "1750 Hz", Id = 2 }
                , new ComBoboxType() { Name = "2100 Hz", Id = 3 }
                 };
        private List<ComBoboxType> StepFrequencyList = new List<ComBoboxType>() { 
                new ComBoboxType() { Name = "2.5 KHz", Id = 0 }
                , new ComBoboxType() { Name = "5 KHz", Id = 1 }
                , new ComBoboxType() { Name = "6.25 KHz", Id = 2 }
                , new ComBoboxType() { Name = "10 KHz", Id = 3 }
                , new ComBoboxType() { Name = "12.5 KHz", Id = 4 }
                , new ComBoboxType() { Name = "15 KHz", Id = 5 }
                , new ComBoboxType() { Name = "20 KHz", Id = 6 }
                , new ComBoboxType() { Name = "25 KHz", Id = 7 }
                , new ComBoboxType() { Name = "50 KHz", Id = 8 }
                , new ComBoboxType() { Name = "100 KHz", Id = 9 }
                 };
        private List<ComBoboxType> WorkModeList =new List<ComBoboxType>() { new ComBoboxType() { Name = "12X12", Id = 0 }
                                                ,new ComBoboxType() { Name = "16X16", Id = 1 } };

        /// <summary>
        /// Holds the ranges whose IsRX is true. It stays null when no NR40_RedioInfo is found, and
        /// ValidateNum then accepts any parsed number without clamping.
        /// </summary>
        public List<NR40_FreqRang> RXList { get; set; }

        /// <summary>
        /// Sequence numbers here are local to each lambda because every helper except AddDivider
        /// wraps its output in a region. Keep them constant per call site so the diff stays stable
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A label column is 2 wide and a select or input column is 4 wide, so a row with two
            // label/control pairs fills the 12-column grid.
            AddCard(builder, 0, "频率扫描", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "扫描方式");
                    AddSelect(row, 1, ScanningModeList, Model.ScanningMode, v => Model.ScanningMode = v, () => Model.ScanningMode);
                    AddLabel(row, 2, "信道A扫描开始频率");
                    AddFreqInput(row, 3, Model.ScanFreqBandA_BeginStr, v => Model.ScanFreqBandA_BeginStr = v, () => Model.ScanFreqBandA_BeginStr, ScanFreqBandA_BeginOnIput, ScanFreqBandA_BeginOnBlur);
                });
                AddRow(card, 1, row =>
                {
                    AddLabel(row, 0, "信道A扫描结束频率");
                    AddFreqInput(row, 1, Model.ScanFreqBandA_EndStr, v => Model.ScanFreqBandA_EndStr = v, () => Model.ScanFreqBandA_EndStr, ScanFreqBandA_EndOnIput, ScanFreqBandA_EndOnBlur);
                });
            });
            AddDivider(builder, 1);
            AddCard(builder, 2, "提示音", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "按键音");
                    AddCol(row, 1, 1, col =>
                    {
                        // Built by hand instead of through AddSelect because the switch binds a
                        // bool, while AddSelect only handles int? values.
                        Action<bool> keyPressToneChanged = v => Model.KeyPressTone = v;
                        col.OpenComponent<MxSwitch<bool>>(0);
                        col.AddComponentParameter(1, "Color", "blue darken-4");
                        col.AddComponentParameter(2, "TrackColor", "#E5E6EB");
                        col.AddComponentParameter(3, "Value", Model.KeyPressTone);
                        col.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, keyPressToneChanged));
                        col.AddComponentParameter(5, "ValueExpression", (Expression<Func<bool>>)(() => Model.KeyPressTone));
                        col.CloseComponent();
                    });
                    // A 3-wide spacer with no content. AddCol then omits ChildContent, which
                    // leaves the select pair in the second half of the row.
                    AddCol(row, 2, 3, null);
                    AddLabel(row, 3, "呼叫提示");
                    AddSelect(row, 4, CallRromptList, Model.CallPrompt, v => Model.CallPrompt = v, () => Model.CallPrompt);
                });
            });
            AddDivider(builder, 3);
            AddCard(builder, 4, "尾音消除", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "CTCSS 尾音消除模式");
                    AddSelect(row, 1, EliminationModeList, Model.EliminationMode, v => Model.EliminationMode = v, () => Model.EliminationMode);
                    AddLabel(row, 2, "无信令尾音消除");
                    AddSelect(row, 3, NoSignalingList, Model.NoSignaling, v => Model.NoSignaling = v, () => Model.NoSignaling);
                });
            });
            AddDivider(builder, 5);
            AddCard(builder, 6, "其他功能", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "步进频率");
                    AddSelect(row, 1, StepFrequencyList, Model.StepFrequency, v => Model.StepFrequency = v, () => Model.StepFrequency);
                    AddLabel(row, 2, "单脉冲频率");
                    AddSelect(row, 3, SinglePulseList, Model.SinglePulse, v => Model.SinglePulse = v, () => Model.SinglePulse);
                });
            });
        }

        /// <summary>
        /// Wraps the card in a region so the fixed sequence numbers 0 to 3 inside it don't collide
        /// with the caller's numbers. The title is passed through T before display, and the
        /// caller's content goes into the card text section.
        /// </summary>
        private void AddCard(RenderTreeBuilder builder, int seq, string title, RenderFragment content)
        {
            builder.OpenRegion(seq);
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Style", "width:100%;padding:20px;30px");
            builder.AddComponentParameter(2, "Elevation", (StringNumber)0);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddComponentParameter(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddComponentParameter(3, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// No region is opened here, so seq is used directly in the parent's numbering. That is why
        /// the caller gives dividers their own slots between the cards.
        /// </summary>
        private static void AddDivider(RenderTreeBuilder builder, int seq)
        {
            builder.OpenComponent<MxDivider>(seq);
            builder.CloseComponent();
        }

        /// <summary>
        /// Rows align children on their text baseline so labels line up with the input text.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int seq, RenderFragment content)
        {
            builder.OpenRegion(seq);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddComponentParameter(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// md sets the width on medium screens. Sm is fixed at 12, so on small screens every column
        /// takes the full row and the label/control pairs stack. A null content skips ChildContent
        /// and renders an empty column.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int seq, int md, RenderFragment content)
        {
            builder.OpenRegion(seq);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            if (content != null)
            {
                builder.AddComponentParameter(3, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses a 2-wide column. The subheader style right-aligns the translated text and keeps it
        /// on one line, so it sits next to its control.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int seq, string text)
        {
            AddCol(builder, seq, 2, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddComponentParameter(2, "ChildContent", (RenderFragment)(sub => sub.AddContent(0, T(text))));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// The select holds int? values. ItemValue maps each entry to its Id, ValueChanged forwards
        /// the chosen Id to the caller's setter, and ValueExpression identifies the bound field for
        /// form validation.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int seq, List<ComBoboxType> items, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            AddCol(builder, seq, 4, col =>
            {
                col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                col.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(4, "Label", "");
                col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(7, "Value", value);
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Besides the normal value binding, onInput and onBlur are wired to the handlers that
        /// filter and validate the frequency text. Both handlers take no arguments and work on the
        /// model's string fields.
        /// </summary>
        private void AddFreqInput(RenderTreeBuilder builder, int seq, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression, Action onInput, Action onBlur)
        {
            AddCol(builder, seq, 4, col =>
            {
                col.OpenComponent<MxInput<string>>(0);
                col.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
                col.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
                col.AddComponentParameter(3, "Label", "");
                col.AddComponentParameter(4, "Type", "decimal");
                col.AddComponentParameter(5, "Dense", true);
                col.AddComponentParameter(6, "SingleLine", true);
                col.AddComponentParameter(7, "Outlined", true);
                col.AddComponentParameter(8, "Value", value);
                col.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
                col.AddComponentParameter(10, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        protected override Task OnInitializedAsync()
        {
            // Unlike the radio info lookup below, this indexes the table directly. The as cast
            // leaves setRadio null when the stored object is of another type, and Model then keeps
            // its empty default.
            var setRadio = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_SetRadio"] as NR40_SetRadio;
            if (setRadio != null)
            {
                Model = setRadio;
            }
            NR40_RedioInfo redioInfo = null;
            // Only the IsRX ranges are kept, and RXList stays null when the entry is missing or of
            // another type.
            if (CpsHelper.Spec.NR40Cps.NR40_Table != null && CpsHelper.Spec.NR40Cps.NR40_Table.ContainsKey("NR40_RedioInfo"))
            {
                redioInfo = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RedioInfo"] as NR40_RedioInfo;
            }
            if (redioInfo != null)
            {
                RXList = redioInfo.FreqRangList.FindAll(l => l.IsRX == true);
            }
            // Clearing first keeps the lists from doubling if initialization runs again on the
            // same instance.
            var timeListCount = 30;
            HoldingTimeList.Clear();
            for (int i = 0; i <= timeListCount; i++)
            {
                HoldingTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            TimedSilenceList.Clear();
            for (int i = 1; i <= 256; i++)
            {
                TimedSilenceList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            // Zone Ids are list positions (0, 1, 2 and so on), not values stored in the zone
            // objects, so reordering the zone list changes which zone an Id refers to.
            var areaList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ZoneList"] as List<NR40_Zone>;
            if (areaList != null && areaList.Count > 0)
            {
                AreaList.Clear();
                for (int i = 0; i < areaList.Count; i++)
                {
                    AreaList.Add(new ComBoboxType() { Name = areaList[i].ZoneAlias, Id = i });
                }
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Runs on each input event. It strips characters that cannot be part of a frequency so the
        /// string stays parseable on blur.
        /// </summary>
        private void ScanFreqBandA_BeginOnIput()
        {
            Model.ScanFreqBandA_BeginStr = GetNumStr(Model.ScanFreqBandA_BeginStr);
        }

        private void ScanFreqBandA_EndOnIput()
        {
            Model.ScanFreqBandA_EndStr = GetNumStr(Model.ScanFreqBandA_EndStr);
        }


        /// <summary>
        /// Runs when the field loses focus. The string is rewritten in F5 form and the decimal
        /// field receives the same value, so the two fields agree after blur.
        /// </summary>
        private void ScanFreqBandA_BeginOnBlur()
        {
            decimal d = 0M;
            Model.ScanFreqBandA_BeginStr = ValidateNum(Model.ScanFreqBandA_BeginStr,out d);
            Model.ScanFreqBandA_Begin = d;
        }

        private void ScanFreqBandA_EndOnBlur()
        {
            decimal d = 0M;
            Model.ScanFreqBandA_EndStr = ValidateNum(Model.ScanFreqBandA_EndStr,out d);
            Model.ScanFreqBandA_End = d;
        }

        /// <summary>
        /// Removes everything except digits and dots, then cuts the text to five digits after the
        /// first dot. For example, "145.1234567MHz" becomes "145.1234567", which splits into "145"
        /// and "1234567"; the second part is longer than 5, so Substring(0, 3 + 6) gives
        /// "145.12345". A string with several dots keeps them all, and double.TryParse later
        /// rejects it.
        /// </summary>
        public string GetNumStr(string str)
        {
            string str1 = Regex.Replace(str, @"[^0-9.]", "");
            var strArray = str1.Split(".");
            if (strArray.Length > 1 && strArray[1].Length > 5)
            {
                str1 = str1.Substring(0, strArray[0].Length + 6);
            }
            return str1;
        }

        /// <summary>
        /// Parses the text and fits it to the receive ranges. A value below the lowest low edge
        /// becomes that edge, a value above the highest high edge becomes that edge, and a value
        /// inside any range is kept. A value in a gap between ranges snaps to the nearer
        /// neighbouring edge. freq always gets the same number that the returned F5 string shows.
        /// </summary>
        private string ValidateNum(string str, out decimal freq)
        {
            double v = 0;
            freq = 0M;
            if (double.TryParse(str, out v))
            {
                // Without radio info there is nothing to compare against, so the parsed number is
                // kept as is.
                if (RXList == null)
                {
                    freq = (decimal)v;
                    return v.ToString("F5");
                }
               
                if (v < RXList.Min(l => l.RXLoFreqRangValue))
                {
                    freq = (decimal)RXList.Min(l => l.RXLoFreqRangValue);
                    return freq.ToString("F5");
                }

                if (v > RXList.Max(l => l.RXHiFreqRangValue))
                {
                    freq = (decimal)RXList.Max(l => l.RXHiFreqRangValue);
                    return freq.ToString("F5");
                }

                if (RXList.Any(l => l.RXHiFreqRangValue >= v && l.RXLoFreqRangValue <= v))
                {
                    freq = (decimal)v;
                    return freq.ToString("F5");
                }
                // Both sets are non-empty at this point: v lies inside the overall span but in no
                // range, so some range starts above v and some range ends below it. For example,
                // with ranges 136–174 and 400–480 and v = 200, lf_up is 400 and lf_dow is 174.
                var lf_up = RXList.FindAll(l => v < l.RXLoFreqRangValue)?.Min(l => l.RXLoFreqRangValue) ?? 0;
                var lf_dow = RXList.FindAll(l => v > l.RXHiFreqRangValue)?.Max(l => l.RXHiFreqRangValue) ?? 0;
                // Continuing the example, 400 − 200 = 200 is not less than 200 − 174 = 26, so the
                // result is "174.00000". On an exact tie the lower edge wins, because the test is
                // strictly less than.
                if (lf_up - v < v - lf_dow)
                {
                    freq = (decimal)lf_up;
                    return freq.ToString("F5");
                }
                freq = (decimal)lf_dow;
                return freq.ToString("F5");
            }
            // Reached only when parsing fails. TryParse has then left v at 0, so the field shows
            // "0.00000" and freq stays 0.
            return v.ToString("F5");
        }
    }
}
