/*
 * Renders the digital APRS settings page and keeps it bound to the shared H1_AprsDigit object held
 * in CpsHelper.Spec.H1Cps.H1_Table. OnInitializedAsync first loads that model, then builds the
 * delay options and rebuilds ChannelData from the channel list, skipping its first two entries.
 * BuildRenderTree then shows two cards. The first holds a switch bound to DigPttReportType. The
 * second holds a table with one channel selector per AprsDigitObj entry. Render-time validation of
 * each row depends on ChannelData already being filled. A selector change goes through
 * ReportChannelOnChange, which updates the row and calls SaveConfig to write Model back under the
 * same key.
 */
using BlazorComponent;

using BlazorDatasheet;
using BlazorDatasheet.Core.Data;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Mxl.Web.Components;
using Mxl.Web.Global;

using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using static ZentaRo.Model.Spec.H1_AprsDigit;

namespace ZentaRo.Pages.H1.Common.Aprs
{
    /// <summary>
    /// 数字 APRS 设置页面
    /// </summary>
    [Route("/H1/AprsDigit")]
    public class AprsDigit: ProComponentBase
    {
        private Sheet Sheet;

        private Datasheet _datasheet;

        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// 主题
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";

        /// <summary>
        /// 是否为暗色模式
        /// </summary>
        private bool IsDarkMode { get; set; }

        /// <summary>
        /// 模型
        /// </summary>
        public H1_AprsDigit Model = new H1_AprsDigit();

        /// <summary>
        /// 是否开启集合
        /// </summary>
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>()
        {
            new(){Name="Close",Id=0},
            new(){Name="Open",Id=1},
        };

        /// <summary>
        /// 数字信道上报时延集合
        /// </summary>
        private List<ComBoboxType> DigRptDelayList = new List<ComBoboxType>();

        /// <summary>
        /// 信道数据集合
        /// </summary>
        private List<ComBoboxType> ChannelData = new List<ComBoboxType>()
        {
            new (){Id=0,Name="当前信道"},new (){Id=1,Name="数字信道 1"},
            new (){Id=2,Name="数字信道 2"},new (){Id=3,Name="数字信道 3"},
        };

        /// <summary>
        /// 时隙数据集合
        /// </summary>
        private List<ComBoboxType> SlotData = new List<ComBoboxType>()
        {
            new (){Id=0,Name="当前时隙"},new (){Id=1,Name="时隙 1"},
            new (){Id=2,Name="时隙 2"},
        };

        /// <summary>
        /// 呼叫分类数据
        /// </summary>
        private List<ComBoboxType> CallTypeData = new List<ComBoboxType>()
        {
            new (){Id=0,Name="个呼"},new (){Id=1,Name="组呼"},
        };

        // 呼叫列表
        private List<ComBoboxType> CallList = new List<ComBoboxType>();

        /// <summary>
        /// 页面布局
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A single outer div wraps both cards. Sequence numbers are literal constants, so
            // Blazor's diff can match each frame across renders.
            builder.OpenElement(0, "div");

            // PTT上报模式
            builder.OpenComponent<MxCard>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(3);
                card.AddAttribute(4, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenComponent<MxRow>(5);
                    cardText.AddComponentParameter(6, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    cardText.AddAttribute(7, "ChildContent", (RenderFragment)(row =>
                    {
                        // This column has no content and only takes up width (Md 3) to push the
                        // label and switch toward the middle on medium screens. On small screens
                        // every column takes the full 12.
                        row.OpenComponent<MxCol>(8);
                        row.AddComponentParameter(9, "Md", (StringNumber)3);
                        row.AddComponentParameter(10, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(12);
                        row.AddComponentParameter(13, "Md", (StringNumber)3);
                        row.AddComponentParameter(14, "Sm", (StringNumber)12);
                        row.AddAttribute(15, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(16);
                            col.AddComponentParameter(17, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(18, "ChildContent", (RenderFragment)(sub =>
                            {
                                // T translates the label text; the same call is used for every
                                // visible caption on the page.
                                sub.AddContent(19, T("PTT上报模式"));
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(21);
                        row.AddComponentParameter(22, "Md", (StringNumber)1);
                        row.AddComponentParameter(23, "Sm", (StringNumber)12);
                        row.AddAttribute(24, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSwitch<bool>>(25);
                            col.AddComponentParameter(26, "Color", "blue darken-4");
                            col.AddComponentParameter(27, "BackgroundColor", "#E5E6EB");
                            // The switch writes straight into Model.DigPttReportType through
                            // ValueChanged. This path does not call SaveConfig.
                            col.AddComponentParameter(28, "Value", Model.DigPttReportType);
                            col.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.DigPttReportType = value));
                            col.AddComponentParameter(30, "ValueExpression", (Expression<Func<bool>>)(() => Model.DigPttReportType));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        // Another empty column fills the rest of the row: 3 + 3 + 1 + 5 = 12
                        // units.
                        row.OpenComponent<MxCol>(32);
                        row.AddComponentParameter(33, "Md", (StringNumber)5);
                        row.AddComponentParameter(34, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxDivider>(36);
            builder.CloseComponent();

            // 上报信道
            builder.OpenComponent<MxCard>(38);
            builder.AddAttribute(39, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(40);
                card.AddAttribute(41, "ChildContent", (RenderFragment)(actions =>
                {
                    actions.AddContent(42, T("上报信道"));
                }));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(44);
                card.AddAttribute(45, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenElement(46, "div");
                    // The MsTable has a fixed header. It gets a sequence-number column and a
                    // report-channel column with one row per AprsDigitObj entry.
                    cardText.OpenComponent<MsTable>(47);
                    cardText.AddComponentParameter(48, "FixedHeader", true);
                    cardText.AddComponentParameter(49, "Class", "cpstable1");
                    cardText.AddComponentParameter(50, "Style", "width:300px");
                    cardText.AddAttribute(51, "ChildContent", (RenderFragment)(table =>
                    {
                        table.OpenElement(52, "thead");
                        table.OpenElement(53, "tr");
                        table.OpenElement(54, "th");
                        table.AddContent(55, T("序号"));
                        table.CloseElement();
                        table.OpenElement(57, "th");
                        table.AddAttribute(58, "class", "text-center");
                        table.AddContent(59, T("上报信道"));
                        table.CloseElement();
                        table.CloseElement();
                        table.CloseElement();

                        table.OpenElement(61, "tbody");
                        // A null list renders an empty tbody rather than throwing.
                        if (Model.AprsDigitObjList != null)
                        {
                            // The row label is index + 1, so the first entry shows 1. Every row
                            // reuses the same sequence numbers without keys, so rows are matched
                            // by position when the list re-renders.
                            for (int index = 0; index < Model.AprsDigitObjList.Count; index++)
                            {
                                var item = Model.AprsDigitObjList[index];
                                // 上报信道不存在时重置为当前信道
                                if (!item.ReportChannel.HasValue || ChannelData != null && !ChannelData.Any(l => l.Id.Equals(item.ReportChannel)))
                                {
                                    // Runs during rendering and changes the model itself. A row
                                    // with no value, or one whose ReportChannel matches no
                                    // ChannelData Id, is set to 0. For example, 7 with Ids 0, 1,
                                    // 2, 3 becomes 0. When Model came from the table, this also
                                    // changes the stored object, since it is the same reference.
                                    item.ReportChannel = 0;
                                }
                                table.OpenElement(62, "tr");
                                table.OpenElement(63, "td");
                                table.AddContent(64, index + 1);
                                table.CloseElement();
                                table.OpenElement(66, "td");
                                table.AddAttribute(67, "style", "padding: 0 3px;");
                                // The select lists ChannelData, showing Name and storing Id as the
                                // int? value.
                                table.OpenComponent<HSelect<ComBoboxType, int?, int?>>(68);
                                table.AddComponentParameter(69, "Options", ChannelData);
                                table.AddComponentParameter(70, "IsNeedSelectDivRelative", true);
                                table.AddComponentParameter(71, "FHeight", (double?)620d);
                                table.AddComponentParameter(72, "ItemName", new Func<ComBoboxType, string>(r => r.Name));
                                table.AddComponentParameter(73, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                                // Both SelectedValueChanged and ValueChanged are wired. The first
                                // routes through ReportChannelOnChange, which also sets the name
                                // and saves. The second only assigns the channel.
                                table.AddComponentParameter(74, "SelectedValueChanged", EventCallback.Factory.Create<int?>(this, e => ReportChannelOnChange(e, item)));
                                table.AddComponentParameter(75, "style", "max-width:200px;min-width:100px;");
                                table.AddComponentParameter(76, "Value", item.ReportChannel);
                                table.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => item.ReportChannel = value));
                                table.CloseComponent();
                                table.CloseElement();
                                table.CloseElement();
                            }
                        }
                        table.CloseElement();
                    }));
                    cardText.CloseComponent();
                    cardText.CloseElement();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            #region 设置数据源
            //读取对应的数据
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_AprsDigit")) 
            {
                // The as-cast yields null if the stored entry has another type. That case, like a
                // missing key, leaves the default new H1_AprsDigit in place.
                var allData = CpsHelper.Spec.H1Cps.H1_Table["H1_AprsDigit"] as H1_AprsDigit;
                if (allData is not null)
                {
                    Model = allData;
                }
            }
            //数字信道上报时延
            DigRptDelayList.Clear();
            // Clearing first keeps repeated initialization from piling up duplicates. Id 0 means
            // off, and Ids 1 to 10 are labelled i * 100 seconds. For example, Id 3 shows "300秒".
            DigRptDelayList.Add(new() { Name = T("关闭"), Id = 0 });
            for (int i = 1; i <= 10; i++)
            {
                DigRptDelayList.Add(new() { Name = (i * 100)+"秒", Id = i });
            }
            // 获取信道数据（排除前两个信道）
            List<H1_Channel> channelData = GetChannelData();
            // 设置信道数据 
            if (channelData.Any())
            {
                // The default four entries are replaced only when at least one channel remains
                // after skipping. Otherwise the built-in names stay and are not passed through T.
                ChannelData.Clear();
                ChannelData.Add(new ComBoboxType { Id = 0, Name = T("当前信道") });
                for (int i = 0; i < channelData!.Count; i++)
                {
                    var item = channelData![i];
                    // Each option's Id is RealChNum + 1, which leaves Id 0 for "当前信道". For
                    // example, RealChNum 4 gives Id 5. This Id set is what the render check tests
                    // ReportChannel against.
                    ChannelData.Add(new ComBoboxType()
                    {
                        Id = (item.RealChNum + 1),
                        Name = item.ChName,
                    });
                }
            }
            #endregion 
            // All setup above is synchronous, so the base task is returned directly.
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// 上报信道值变化
        /// </summary>
        /// <param name="value"></param>
        private void ReportChannelOnChange(int? value,AprsDigitObj model) 
        {
            // A null selection leaves the row untouched, but SaveConfig still runs below.
            if (value != null)
            {
                model.ReportChannel = value;
                // Stores the matching option's display name next to the Id. It falls back to an
                // empty string when no ChannelData entry has that Id.
                model.ReportChannelName = ChannelData is not null && ChannelData.Any(l => l.Id.Equals(value)) ? ChannelData.First(l => l.Id.Equals(value)).Name : "";
            }
            // The boolean result of SaveConfig is discarded here.
            SaveConfig();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns>保存成功返回 true，失败返回 false</returns>
        private bool SaveConfig()
        {
            try
            {
                // Remove does nothing if the key is absent. Removing first lets Add succeed even
                // when the key already exists, since Dictionary.Add throws on a duplicate key.
                CpsHelper.Spec.H1Cps.H1_Table.Remove("H1_AprsDigit");
                CpsHelper.Spec.H1Cps.H1_Table.Add("H1_AprsDigit", Model);
                return true;
            }
            catch (Exception e)
            {
                // Any exception is logged at Info level and reported as false instead of
                // propagating.
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取信道数据（排除前两个信道）
        /// </summary>
        /// <returns></returns>
        private List<H1_Channel> GetChannelData()
        {
            // 获取信道数据
            List<H1_Channel>? channelData = null;
            // Without an "H1_ChannelList" entry, or if it holds another type, channelData stays
            // null and an empty list is returned.
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                channelData = CpsHelper.Spec.H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
            }
            List<H1_Channel> newChannelData = new();
            // 获取去除信道1和信道2之外的信道
            if (channelData is not null && channelData.Count >= 2)
            {
                // Drops the first two channels and works on the list produced by TryDeepClone.
                // With exactly two channels the result is empty, so OnInitializedAsync keeps the
                // default ChannelData.
                newChannelData = channelData.Skip(2).ToList().TryDeepClone();
                newChannelData.ForEach(l =>
                {
                    if (l.ChNum.HasValue)
                    {
                        // Shifts each remaining channel number down by two to match the removed
                        // entries. For example, ChNum 5 becomes 3, and a null ChNum stays null.
                        // RealChNum is not adjusted.
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }
            // Never returns null. Callers get an empty list when there is no usable channel data.
            return newChannelData;
        }
    }
}
