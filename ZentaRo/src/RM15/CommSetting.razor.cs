/*
 * Renders an RM15 communication settings page as a tree of Mx components built in code. It shows
 * one card of call-channel selectors for USA, INT and CAN, then four cards of on/off selectors per
 * region, with dividers between cards. Every selector comes from BuildSelectField, which binds a
 * nullable int on Model through a setter and getter pair. During initialization,
 * OnInitializedAsync takes Model from RM15Cps.RM15_Table and fills each region's call-channel list
 * from the enabled channel groups stored there. It also moves the model's call channel onto an
 * entry of that list.
 */
using Avalonia.Controls;
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;


namespace ZentaRo.Pages.RM15
{
    [Route("/RM15/CommSetting")]
    public class CommSetting : ProComponentBase
    {

        /// <summary>
        /// Builds five cards in fixed order, each followed by a divider except the last. The first
        /// card draws its items from the per-region call lists filled in OnInitializedAsync. The
        /// other four use OnOffList, so their values are 0, 1 or null when unset. Rows with two
        /// fields get baseline alignment. The single-CAN rows in the last three cards are built
        /// without it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each row holds at most two field pairs; at Md widths of 2 and 3 per pair, two pairs
            // take 10 of the 12 grid columns, so the third region goes on its own row.
            BuildCard(builder, "CallCH", content =>
            {
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "USA", CallUSAChannelList, "CallCH(USA)", Model.USACallChannel, v => Model.USACallChannel = v, () => Model.USACallChannel);
                    BuildSelectField(row, "INT", CallINTChannelList, "CallCH(INT)", Model.INTCallChannel, v => Model.INTCallChannel = v, () => Model.INTCallChannel);
                });
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "CAN", CallCANChannelList, "CallCH(CAN)", Model.CANCallChannel, v => Model.CANCallChannel = v, () => Model.CANCallChannel);
                });
            });
            BuildDivider(builder);

            // WX appears only in this card; the scan, double and three cards cover USA, INT and
            // CAN only.
            BuildCard(builder, "频道组可用功能", content =>
            {
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "USA", OnOffList, "USA", Model.USAChGroupAvailableSwitch, v => Model.USAChGroupAvailableSwitch = v, () => Model.USAChGroupAvailableSwitch);
                    BuildSelectField(row, "INT", OnOffList, "INT", Model.INTChGroupAvailableSwitch, v => Model.INTChGroupAvailableSwitch = v, () => Model.INTChGroupAvailableSwitch);
                });
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "CAN", OnOffList, "CAN", Model.CANChGroupAvailableSwitch, v => Model.CANChGroupAvailableSwitch = v, () => Model.CANChGroupAvailableSwitch);
                    BuildSelectField(row, "WX", OnOffList, "WX", Model.WXChGroupAvailableSwitch, v => Model.WXChGroupAvailableSwitch = v, () => Model.WXChGroupAvailableSwitch);
                });
            });
            BuildDivider(builder);

            BuildCard(builder, "频道组扫描功能", content =>
            {
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "USA", OnOffList, "USA", Model.USAChGroupScanSwitch, v => Model.USAChGroupScanSwitch = v, () => Model.USAChGroupScanSwitch);
                    BuildSelectField(row, "INT", OnOffList, "INT", Model.INTChGroupScanSwitch, v => Model.INTChGroupScanSwitch = v, () => Model.INTChGroupScanSwitch);
                });
                BuildRow(content, false, row =>
                {
                    BuildSelectField(row, "CAN", OnOffList, "CAN", Model.CANChGroupScanSwitch, v => Model.CANChGroupScanSwitch = v, () => Model.CANChGroupScanSwitch);
                });
            });
            BuildDivider(builder);

            BuildCard(builder, "频道组双守功能", content =>
            {
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "USA", OnOffList, "USA", Model.USAChGroupDoubleHomeSwitch, v => Model.USAChGroupDoubleHomeSwitch = v, () => Model.USAChGroupDoubleHomeSwitch);
                    BuildSelectField(row, "INT", OnOffList, "INT", Model.INTChGroupDoubleHomeSwitch, v => Model.INTChGroupDoubleHomeSwitch = v, () => Model.INTChGroupDoubleHomeSwitch);
                });
                BuildRow(content, false, row =>
                {
                    BuildSelectField(row, "CAN", OnOffList, "CAN", Model.CANChGroupDoubleHomeSwitch, v => Model.CANChGroupDoubleHomeSwitch = v, () => Model.CANChGroupDoubleHomeSwitch);
                });
            });
            BuildDivider(builder);

            BuildCard(builder, "频道组三守功能", content =>
            {
                BuildRow(content, true, row =>
                {
                    BuildSelectField(row, "USA", OnOffList, "USA", Model.USAChGroupThreeHomeSwitch, v => Model.USAChGroupThreeHomeSwitch = v, () => Model.USAChGroupThreeHomeSwitch);
                    BuildSelectField(row, "INT", OnOffList, "INT", Model.INTChGroupThreeHomeSwitch, v => Model.INTChGroupThreeHomeSwitch = v, () => Model.INTChGroupThreeHomeSwitch);
                });
                BuildRow(content, false, row =>
                {
                    BuildSelectField(row, "CAN", OnOffList, "CAN", Model.CANChGroupThreeHomeSwitch, v => Model.CANChGroupThreeHomeSwitch = v, () => Model.CANChGroupThreeHomeSwitch);
                });
            });
        }

        /// <summary>
        /// Wraps content in an MxCard whose MxCardActions part shows T(titleKey) and whose
        /// MxCardText part hosts the caller's fragment. The fragment runs when MxCardText renders,
        /// not during this call, so the rows it builds land inside the card.
        /// </summary>
        private void BuildCard(RenderTreeBuilder builder, string titleKey, RenderFragment content)
        {
            // Sequence numbers are literals fixed to each call site, as Blazor's diffing expects.
            // Repeated calls emit the same numbers, the way a loop body does.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", new RenderFragment(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", new RenderFragment(actions => actions.AddContent(4, T(titleKey))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(5);
                card.AddAttribute(6, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private static void BuildDivider(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxDivider>(7);
            builder.CloseComponent();
        }

        /// <summary>
        /// When aligned is true, Align is set to Baseline through the implicit conversion to
        /// StringEnum&lt;AlignTypes&gt;. When false, the parameter is omitted and MxRow keeps its
        /// default alignment.
        /// </summary>
        private static void BuildRow(RenderTreeBuilder builder, bool aligned, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(10);
            if (aligned)
            {
                StringEnum<AlignTypes> align = AlignTypes.Baseline;
                builder.AddComponentParameter(11, "Align", align);
            }
            builder.AddAttribute(12, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits two MxCol siblings into the current row: a header column showing T(headerKey),
        /// then a column holding an outlined MxSelect. The value, valueChanged and valueExpression
        /// parameters together reproduce a two-way binding. value is the snapshot read at render
        /// time, valueChanged writes the chosen Id back into Model, and valueExpression identifies
        /// the bound property.
        /// </summary>
        private void BuildSelectField(RenderTreeBuilder builder, string headerKey, List<ComBoboxType> items, string labelKey,
            int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            // With Md 2 and 3 a field pair takes 5 of 12 columns on medium screens. Both columns
            // use Sm 6, so on small screens header and select together fill one 12-column line.
            StringNumber headerMd = 2;
            StringNumber selectMd = 3;
            StringNumber sm = 6;

            builder.OpenComponent<MxCol>(20);
            builder.AddComponentParameter(21, "Md", headerMd);
            builder.AddComponentParameter(22, "Sm", sm);
            builder.AddAttribute(23, "ChildContent", new RenderFragment(col =>
            {
                col.OpenComponent<MxSubheader>(24);
                // flex-end pushes the header text to the right edge of its column, next to the
                // select.
                col.AddComponentParameter(25, "Style", "justify-content: flex-end;");
                col.AddAttribute(26, "ChildContent", new RenderFragment(header => header.AddContent(27, T(headerKey))));
                col.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxCol>(30);
            builder.AddComponentParameter(31, "Md", selectMd);
            builder.AddComponentParameter(32, "Sm", sm);
            builder.AddAttribute(33, "ChildContent", new RenderFragment(col =>
            {
                // Items are ComBoboxType. The shown text is T applied to Name and the stored value
                // is Id, so picking an entry passes its Id to valueChanged.
                col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(34);
                col.AddComponentParameter(35, "Items", items);
                col.AddComponentParameter(36, "Label", T(labelKey));
                col.AddComponentParameter(37, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(38, "Outlined", true);
                col.AddComponentParameter(39, "Style", "max-width:200px;min-width:150px;");
                col.AddComponentParameter(40, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(41, "Value", value);
                // The callback is created with this component as its receiver, so the change is
                // handled by this component after the setter has written Model.
                col.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                col.AddComponentParameter(43, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// All work before the base call is synchronous, so Model and the three call lists are in
        /// place before base.OnInitializedAsync is awaited.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // If the entry is not an RM15_Settings, including when it is null, the pattern match
            // fails and the default Model created by the property initializer remains.
            if (RM15Cps.RM15_Table["RM15_SettingsData"] is RM15_Settings model) {
                Model = model;
            }
            
            // Each region is handled the same way. Only groups whose Status is true are kept, with
            // Alias mapped to Name and ChNum to Id, and then the model's channel is moved onto the
            // list. Example: enabled ChNum values 3 and 5 give Ids [3, 5]. A stored channel of
            // null or 7 becomes 3, while a stored 5 is kept. If no group is enabled, the list
            // stays empty and the stored channel is left unchanged.
            if (RM15Cps.RM15_Table != null && RM15Cps.RM15_Table.ContainsKey("RM15_USAChannelData"))
            {
                if (RM15Cps.RM15_Table["RM15_USAChannelData"] is List<RM15_CHGroup> list)
                {
                    if (list.Count > 0)
                    {
                        // This check guarantees that the filtered list is non-empty, which the
                        // First() calls below rely on.
                        if (list.Any(l => l.Status))
                        {
                            CallUSAChannelList = list.FindAll(l => l.Status).Select(l => new ComBoboxType() { Name = l.Alias, Id = l.ChNum }).ToList();
                            if (Model != null)
                            {
                                if (!Model.USACallChannel.HasValue)
                                {
                                    Model.USACallChannel = CallUSAChannelList.First().Id;
                                }
                                else
                                {
                                    // A stored channel that is no longer among the enabled groups
                                    // is replaced with the first enabled one. This keeps the
                                    // select showing a value that exists in its items.
                                    if (!CallUSAChannelList.Any(l => l.Id == Model.USACallChannel))
                                    {
                                        Model.USACallChannel = CallUSAChannelList.First().Id;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Same rules as the USA block, applied to INT channel data and INTCallChannel.
            if (RM15Cps.RM15_Table != null && RM15Cps.RM15_Table.ContainsKey("RM15_INTChannelData"))
            {
                if (RM15Cps.RM15_Table["RM15_INTChannelData"] is List<RM15_CHGroup> list)
                {
                    if (list.Count > 0)
                    {
                        if (list.Any(l => l.Status))
                        {
                            CallINTChannelList = list.FindAll(l => l.Status).Select(l => new ComBoboxType() { Name = l.Alias, Id = l.ChNum }).ToList();
                            if (Model != null)
                            {
                                if (!Model.INTCallChannel.HasValue)
                                {
                                    Model.INTCallChannel = CallINTChannelList.First().Id;
                                }
                                else
                                {
                                    if (!CallINTChannelList.Any(l => l.Id == Model.INTCallChannel))
                                    {
                                        Model.INTCallChannel = CallINTChannelList.First().Id;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Same rules as the USA block, applied to CAN channel data and CANCallChannel.
            if (RM15Cps.RM15_Table != null && RM15Cps.RM15_Table.ContainsKey("RM15_CANChannelData"))
            {
                if (RM15Cps.RM15_Table["RM15_CANChannelData"] is List<RM15_CHGroup> list)
                {
                    if (list.Count > 0)
                    {
                        if (list.Any(l => l.Status))
                        {
                            CallCANChannelList = list.FindAll(l => l.Status).Select(l => new ComBoboxType() { Name = l.Alias, Id = l.ChNum }).ToList();
                            if (Model != null)
                            {
                                if (!Model.CANCallChannel.HasValue)
                                {
                                    Model.CANCallChannel = CallCANChannelList.First().Id;
                                }
                                else
                                {
                                    if (!CallCANChannelList.Any(l => l.Id == Model.CANCallChannel))
                                    {
                                        Model.CANCallChannel = CallCANChannelList.First().Id;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            await base.OnInitializedAsync();
        }

        #region 注入

        [Inject]
        UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }


        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        #region 数据模型
        /// <summary>
        /// Starts as a fresh RM15_Settings so the render code has an object to read and write even
        /// without table data. OnInitializedAsync replaces it when the table holds a settings
        /// entry.
        /// </summary>
        private RM15_Settings Model { get; set; } = new RM15_Settings();


        /// <summary>
        /// Shared by all four switch cards: Name 关 maps to Id 0 and 开 to Id 1. The names are shown
        /// through T like every other item name.
        /// </summary>
        List<ComBoboxType> OnOffList = new() {
            new ComBoboxType() { Name = "关", Id = 0 },
            new ComBoboxType() { Name = "开", Id = 1 },
        };

        /// <summary>
        /// All three call lists start empty, so their selects render with no items until
        /// OnInitializedAsync fills them from enabled groups. A region with no enabled group keeps
        /// an empty list.
        /// </summary>
        List<ComBoboxType> CallUSAChannelList { get; set; } = new();

        List<ComBoboxType> CallINTChannelList { get; set; } = new();

        List<ComBoboxType> CallCANChannelList { get; set; } = new();



        #endregion

    }
}
