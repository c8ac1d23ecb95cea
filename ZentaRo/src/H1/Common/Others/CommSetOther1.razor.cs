/*
 * Renders a Blazor settings card for relay and roaming options, built by hand in BuildRenderTree
 * rather than from markup. Each row is assembled from small helpers that wrap labels, switches,
 * selects and spacers in grid columns. Every control binds two-way to a property of Model, so a
 * change in the UI writes straight into that object. OnInitializedAsync runs before the first
 * render: it swaps in the shared H1_Table entry for Model when one is present and fills the option
 * lists the selects show. GetNumStr and ValidateRxNum normalise frequency text; ValidateRxNum
 * snaps a VHF value to a channel step and stores it scaled in MinVal_VHF.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.Common.Others
{
    [Microsoft.AspNetCore.Components.Route("/H1/CommSetOther1")]
    public class CommSetOther1 : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; } = default!;
        [Inject]
        private AvaloniaFileService FileService { get; set; } = default!;
        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; } = default!;
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
        [Inject]
        private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; } = default!;
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; } = default!;


        /// <summary>
        /// Receiver frequency ranges taken from the H1_RedioInfo entry. ValidateRxNum checks values
        /// against the first range only. The list is set to an empty list when no ranges are found,
        /// so the Count check there never sees null.
        /// </summary>
        public List<FreqRang> FreqRangList { get; set; }
        /// <summary>
        /// Option byte read from the shared table. Only bit 0 is tested: ValidateRxNum snaps
        /// frequencies only when that bit is clear.
        /// </summary>
        public byte RadioTypeOption1 { get; set; }

        /// <summary>
        /// Default instance, used only when the shared table has no usable H1_CommSetOther entry.
        /// Otherwise initialisation replaces it with the stored object.
        /// </summary>
        public H1_CommSetOther Model = new H1_CommSetOther();

        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() { 
            new ComBoboxType() { Name = "关闭", Id=0 },
            new ComBoboxType() { Name = "开启", Id=1 }
        };

        /// <summary>
        /// Ids 0 to 2 are the values stored in AutoRelay_A and AutoRelay_B. The labels are
        /// translated at render time.
        /// </summary>
        private List<ComBoboxType> AutoRelayList1 = new List<ComBoboxType>() {
            new ComBoboxType() { Name = "关闭", Id=0 },
            new ComBoboxType() { Name = "正差频", Id=1 },
            new ComBoboxType() { Name = "负差频", Id=2 }
        };

        /// <summary>
        /// Filled in OnInitializedAsync, because its first label needs T(), an instance member that
        /// a field initializer cannot call.
        /// </summary>
        private List<ComBoboxType> AutoRelayList2 = new List<ComBoboxType>();


        private List<ComBoboxType> ReconnectionList = new List<ComBoboxType>() {
            new ComBoboxType() { Name = "1", Id=1 },
            new ComBoboxType() { Name = "2", Id=2 },
            new ComBoboxType() { Name = "3", Id=3 }
        };

        /// <summary>
        /// Ids start at 1 here, so a RelayOutRangeTone of 0 matches no item and the select shows
        /// empty.
        /// </summary>
        private List<ComBoboxType> RelayOutRangeToneList = new List<ComBoboxType>() {
            new ComBoboxType() { Name = "关闭", Id=1 },
            new ComBoboxType() { Name = "响铃", Id=2 },
            new ComBoboxType() { Name = "语言", Id=3 }
        };
        private List<ComBoboxType> StartConditionsList = new List<ComBoboxType>() {
            new ComBoboxType() { Name = "固定时间", Id=0 },
            new ComBoboxType() { Name = "超范围提醒", Id=1 }
        };
        /// <summary>
        /// Single fallback entry, kept when the shared table has no non-empty roam list.
        /// </summary>
        private List<ComBoboxType> RoamingAreaList = new List<ComBoboxType>() {
            new ComBoboxType() { Name = "漫游列表1", Id=0 },
        };

        private List<ComBoboxType> RoamingList = new List<ComBoboxType>() {
             new ComBoboxType() { Name = "当前信道", Id=0 },
            new ComBoboxType() { Name = "漫游信道", Id=1 },
        };

        /// <summary>
        /// These four lists start empty and are filled with numeric steps in OnInitializedAsync.
        /// </summary>
        private List<ComBoboxType> HeavyEdgeCountList = new List<ComBoboxType>();
        private List<ComBoboxType> DetectionTimeList = new List<ComBoboxType>();
        private List<ComBoboxType> RoamingTimingList = new List<ComBoboxType>();
        private List<ComBoboxType> WaitTimeList = new List<ComBoboxType>();


        /// <summary>
        /// Builds the card directly into the render tree. Rows use sequence numbers 10 apart, and
        /// the columns within a row start at 0, 10, 20 and so on. Each helper uses seq through
        /// seq+3, so closer spacing would make sequence numbers overlap and confuse the diff. Each
        /// child fragment gets its own builder, so its numbering restarts at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(title => title.AddContent(4, T("中继功能"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(5);
                card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
                {
                    // In each row the column spans add up to 12; here that is label 2 + select 4 +
                    // label 2 + select 4.
                    RenderRow(text, 10, row =>
                    {
                        RenderLabel(row, 0, "自动中继 A");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 10, AutoRelayList1, Model.AutoRelay_A, v => Model.AutoRelay_A = v, () => Model.AutoRelay_A);
                        RenderLabel(row, 20, "自动中继 B");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 30, AutoRelayList1, Model.AutoRelay_B, v => Model.AutoRelay_B = v, () => Model.AutoRelay_B);
                    });

                    RenderRow(text, 20, row =>
                    {
                        RenderLabel(row, 0, "自动中继[UHF]");
                        // translate is off because AutoRelayList2 already holds a translated first
                        // label and literal frequency texts.
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 10, AutoRelayList2, Model.AutoRelay_UHF, v => Model.AutoRelay_UHF = v, () => Model.AutoRelay_UHF, translate: false);
                        RenderLabel(row, 20, "自动中继[VHF]");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 30, AutoRelayList2, Model.AutoRelay_VHF, v => Model.AutoRelay_VHF = v, () => Model.AutoRelay_VHF, translate: false);
                    });

                    // A row with a switch pads out with a spacer: label 2 + switch 1 + spacer 3 +
                    // label 2 + select 4 = 12.
                    RenderRow(text, 30, row =>
                    {
                        RenderLabel(row, 0, "定时中继检测");
                        RenderSwitch(row, 10, Model.TimedRelayDetection, v => Model.TimedRelayDetection = v, () => Model.TimedRelayDetection);
                        RenderSpacer(row, 20);
                        RenderLabel(row, 30, "检测时间[s]");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 40, DetectionTimeList, Model.DetectionTime, v => Model.DetectionTime = v, () => Model.DetectionTime);
                    });

                    RenderRow(text, 40, row =>
                    {
                        RenderLabel(row, 0, "中继重连次数");
                        // withLabel false leaves out the empty Label attribute for this select
                        // only.
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 10, ReconnectionList, Model.RelayReconnectionTimes, v => Model.RelayReconnectionTimes = v, () => Model.RelayReconnectionTimes, withLabel: false);
                        RenderLabel(row, 20, "中继超范围提示音");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 30, RelayOutRangeToneList, Model.RelayOutRangeTone, v => Model.RelayOutRangeTone = v, () => Model.RelayOutRangeTone);
                    });

                    // Here the switch and spacer come last: label 2 + select 4 + label 2 + switch
                    // 1 + spacer 3 = 12.
                    RenderRow(text, 50, row =>
                    {
                        RenderLabel(row, 0, "中继重边次数");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 10, HeavyEdgeCountList, Model.HeavyEdgeCount, v => Model.HeavyEdgeCount = v, () => Model.HeavyEdgeCount);
                        RenderLabel(row, 20, "自动漫游");
                        RenderSwitch(row, 30, Model.AutoRoaming, v => Model.AutoRoaming = v, () => Model.AutoRoaming);
                        RenderSpacer(row, 40);
                    });

                    RenderRow(text, 60, row =>
                    {
                        RenderLabel(row, 0, "定时漫游启动条件");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 10, StartConditionsList, Model.StartConditions, v => Model.StartConditions = v, () => Model.StartConditions);
                        RenderLabel(row, 20, "漫游定时[m]");
                        RenderSelect<MxSelect<ComBoboxType, int?, int?>>(row, 30, RoamingTimingList, Model.RoamingTiming, v => Model.RoamingTiming = v, () => Model.RoamingTiming);
                    });

                    // MxAutocomplete goes through the same helper as MxSelect, so it must accept
                    // the same parameter names.
                    RenderRow(text, 70, row =>
                    {
                        RenderLabel(row, 0, "漫游有效等待时间[s]");
                        RenderSelect<MxAutocomplete<ComBoboxType, int?, int?>>(row, 10, WaitTimeList, Model.EffectiveWaitTime, v => Model.EffectiveWaitTime = v, () => Model.EffectiveWaitTime);
                        RenderLabel(row, 20, "漫游列表");
                        RenderSelect<MxAutocomplete<ComBoboxType, int?, int?>>(row, 30, RoamingAreaList, Model.RoamingArea, v => Model.RoamingArea = v, () => Model.RoamingArea);
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps a row's columns in an MxRow aligned on the text baseline. It uses sequence numbers
        /// seq to seq+2.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, int seq, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(seq);
            builder.AddAttribute(seq + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(seq + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Label column: 2 wide on medium screens and full width (12) on small ones. The text is
        /// right-aligned and kept on one line. It passes through T(), so callers supply translation
        /// keys.
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, int seq, string text)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)2);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)12);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(3, T(text))));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Empty column, 3 wide, that pads a row holding a 1-wide switch back to a full 12.
        /// </summary>
        private void RenderSpacer(RenderTreeBuilder builder, int seq)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)3);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)12);
            builder.CloseComponent();
        }

        private void RenderSwitch(RenderTreeBuilder builder, int seq, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)1);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)12);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSwitch<bool>>(0);
                col.AddAttribute(1, "Color", "blue darken-4");
                col.AddAttribute(2, "TrackColor", "#E5E6EB");
                col.AddAttribute(3, "Value", value);
                col.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                col.AddAttribute(5, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared builder for select-like components of type TSelect, placed in a 4-wide column.
        /// items is cast to IList to match the component parameter's type. ItemValue maps each item
        /// to its Id, so the bound int? is matched by Id. ItemText either translates Name or shows
        /// it as it stands.
        /// </summary>
        private void RenderSelect<TSelect>(RenderTreeBuilder builder, int seq, List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, bool translate = true, bool withLabel = true)
            where TSelect : IComponent
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)4);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)12);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<TSelect>(0);
                col.AddAttribute(1, "Items", (IList<ComBoboxType>)items);
                col.AddAttribute(2, "Outlined", true);
                col.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
                if (withLabel)
                {
                    col.AddAttribute(4, "Label", "");
                }
                col.AddAttribute(5, "ItemText", translate
                    ? new Func<ComBoboxType, string>(r => T(r.Name))
                    : new Func<ComBoboxType, string>(r => r.Name));
                col.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddAttribute(7, "Value", value);
                col.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                col.AddAttribute(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads state from the shared H1_Table before the first render. Each entry is looked up
        /// with ContainsKey and cast with as, so a missing key or a wrong type leaves the default
        /// in place. The lists are cleared first, so a repeated initialisation does not duplicate
        /// items.
        /// </summary>
        protected override Task OnInitializedAsync()
        {

            if (CpsHelper.Spec.H1Cps.H1_Table != null &&
                    CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_CommSetOther"))
            {
                // H1_CommSetOther is the target of an as cast, so it is a reference type. Model
                // becomes the very object held in the table, and edits made through the UI land
                // there.
                var data = CpsHelper.Spec.H1Cps.H1_Table["H1_CommSetOther"] as H1_CommSetOther;
                if (data != null)
                {
                    Model = data;
                }
            }


            DetectionTimeList.Clear();
            // Ten entries: 5, 10, … 50.
            for (int i = 5; i <= 50; i = i + 5) { 
                DetectionTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            HeavyEdgeCountList.Clear();
            for (int i = 1; i <= 10; i++)
            {
                HeavyEdgeCountList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            RoamingTimingList.Clear();
            for (int i = 1; i <= 8; i++)
            {
                RoamingTimingList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }


            WaitTimeList.Clear();
            // Id 0 gets a translated label, then 1 to 30 follow as plain numbers.
            WaitTimeList.Add(new ComBoboxType() { Name = T("无"), Id = 0 });
            for (int i = 1; i <= 30; i++)
            {
                WaitTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }


            List<H1_Roam>? roamList = null;
            if (CpsHelper.Spec.H1Cps.H1_Table != null &&
                  CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_RoamList"))
            {
                roamList = CpsHelper.Spec.H1Cps.H1_Table["H1_RoamList"] as List<H1_Roam>;
            }

            // Only a non-empty roam list replaces the fallback. Each alias gets its index as Id,
            // so RoamingArea stores a list position.
            if (roamList != null && roamList.Count >0)
            {
                RoamingAreaList.Clear();
                for (int i = 0; i < roamList.Count; i++)
                {
                    RoamingAreaList.Add(new ComBoboxType() { Name= roamList[i].RoamListAlias, Id=i });
                }
            }

            object? odata = null;
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("RadioTypeOption1"))
            {
                odata = CpsHelper.Spec.H1Cps.H1_Table["RadioTypeOption1"];
            }
            if (odata != null)
            {
                // Unboxing cast: it succeeds only if the stored object is a boxed byte, and any
                // other boxed type throws InvalidCastException.
                RadioTypeOption1 = (byte)odata;
            }

            AutoRelayList2 = new List<ComBoboxType>() {
                new ComBoboxType() { Name = T("关闭"), Id=0 },
                new ComBoboxType() { Name = "600.00KHz", Id=1 },
                new ComBoboxType() { Name = "5.00000MHz", Id=2 }
            };

            H1_RedioInfo? rioInfo = null;
            if (CpsHelper.Spec.H1Cps.H1_Table != null &&
                   CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_RedioInfo"))
            {
                rioInfo = CpsHelper.Spec.H1Cps.H1_Table["H1_RedioInfo"] as H1_RedioInfo;
            }

            // An entry that is missing, of another type, or has a null FreqRangList all lead to
            // the empty list.
            if (rioInfo != null && rioInfo.FreqRangList!=null)
            {
                FreqRangList = rioInfo.FreqRangList;
            }
            else
            {
                FreqRangList = new List<FreqRang>();
            }

            return base.OnInitializedAsync();
        }

        #region  字符限制
        /// <summary>
        /// 过滤只能写入小数
        /// </summary>
        public string GetNumStr(string str)
        {
            // Drops every character except digits and dots, then keeps at most five digits after
            // the first dot. Example: "12.3456789" gives pp[0] "12" and pp[1] "3456789" (7 > 5),
            // so Substring(0, 2 + 6) returns "12.34567". Only the segment between the first and
            // second dot is length-checked. A null str makes Regex.Replace throw
            // ArgumentNullException.
            string retStr = Regex.Replace(str, @"[^0-9.]", "");
            string[] pp = retStr.Split(".");
            if (pp.Length > 1 && pp[1].Length > 5)
            {
                retStr = retStr.Substring(0, pp[0].Length + 6);
            }
            return retStr;
        }

        //自动中继B频率
        //只在设置5M和600K频点的时候，干在一起的接口。单发射的时候需要做限制
        private void ValidateRxNum()
        {
            // Parses MinVal_VHFStr as MHz. A normalised string is produced only when the value
            // lies inside the first range's RX bounds and bit 0 of RadioTypeOption1 is clear.
            // Every other path leaves _str empty, and the text is then restored from MinVal_VHF.
            double _value = 0;
            string _str = string.Empty;
            if (double.TryParse(Model.MinVal_VHFStr, out _value))
            {
                // FirstOrDefault runs before the Count test, but the && short-circuit means
                // limitFreq is read only when the list is non-empty.
                var limitFreq = FreqRangList.FirstOrDefault();
                if (FreqRangList.Count > 0 && limitFreq.RXHiFreqRangValue >= _value && _value >= limitFreq.RXLoFreqRangValue)
                {
                    if ((RadioTypeOption1 & 1) == 0)
                    {
                        // Converts MHz to whole hertz; for example 145.0031 becomes 145003100.
                        uint _hz = (uint)Math.Round(Math.Round(_value * 1000000));
                        // Values already on a 6.25, 5 or 2.5 kHz step are kept. 145003100 is not a
                        // multiple of 6250 and leaves remainders of 3100 (5000) and 600 (2500), so
                        // it gets snapped.
                        if (_hz % 6250 != 0 && _hz % 5000 != 0 && _hz % 2500 != 0)
                        {//接近的5k的倍数
                            // Snaps to the nearest multiple of 5 kHz: 145003100 / 5000 = 29000.62,
                            // which rounds to 29001 and gives 145005000. Math.Round uses banker's
                            // rounding by default, so an exact half goes to the even neighbour.
                            int _temp = (int)Math.Round(_hz / (double)5000);
                            if (_hz % 5000 > 10000)
                            {
                                _temp += 1;
                            }
                            _hz = (uint)(_temp * 5000);
                        }
                        // Converts back to MHz with five decimals: 145005000 becomes "145.00500".
                        _str = $"{_hz / 1000000.0:#00.00000}";
                    }
                }
            }

            if (string.IsNullOrEmpty(_str))
            { //恢复数据
                // Rebuilds the display string from the stored value, which is kept scaled by
                // 100000 relative to MHz.
                Model.MinVal_VHFStr = $"{(Model.MinVal_VHF / 100000):#00.00000}";
                return;
            }
            // Stores the snapped frequency scaled by 100000: "145.00500" becomes 14500500.
            Model.MinVal_VHF = Convert.ToDecimal(_str) * 100000;

        }
        #endregion

    }
}
