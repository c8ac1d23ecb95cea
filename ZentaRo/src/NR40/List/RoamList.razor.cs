/*
 * Lets the user view, add, edit, delete, export and import the NR40 roam lists kept in the shared
 * NR40Cps.NR40_Table under the "NR40_RoamList" key. Each list's channels are chosen from the
 * table's "NR40_ChannelList" entry. The component loads the list when it initializes and renders
 * it as a virtualized table; clicking a row turns it into inline inputs, and the edit icon opens a
 * drawer of channel checkboxes for that row. Every change goes back to the table through
 * SaveConfig, which stores List_Model itself. CSV export and import go through RoamMap in GB2312
 * with a shared progress dialog. An import with errors leaves List_Model as it was and offers the
 * rows, with their error text, as a download.
 */
using BlazorComponent;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.NR40.CSVMap.Roam;
using ZentaRo.Model.Spec.NR40;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Globalization;
using ZentaRo.Model.VM;
using ZentaRo.Model.Spec;
using CpsHelper.Spec;
using System.Reflection;
using ZentaRo.Model.Common;
using CpsHelper;
using System.IO;
using ZentaRo.Pages.H1.Components;
namespace ZentaRo.Pages.NR40.List;

/// <summary>
/// Page reached at this route. Its render tree is written by hand in BuildRenderTree instead of
/// markup, so the sequence numbers there are fixed constants that must stay stable within each
/// builder.
/// </summary>
[Route("/NR40/RoamList")]
public class RoamList : ProComponentBase
{
    [Inject]
    private UtilService UtilSer { get; set; } = default!;

    [Inject]
    private AvaloniaFileService FileService { get; set; } = default!;

    [Inject]
    private IPopupService PopupService { get; set; } = default!;

    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

    [Inject]
    private NavigationManager NavMan { get; set; } = default!;

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = default!;

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = default!;

    /// <summary>
    /// Two-way bound to the channel drawer's Value. EditItem sets it to true, and the drawer's
    /// ValueChanged clears it when the user closes the drawer.
    /// </summary>
    bool showDrawer { get; set; }

    /// <summary>
    /// Maps IsDarkMode to a theme name: true gives "dark" and false gives "default".
    /// </summary>
    private string Theme
    {
        get
        {
            if (IsDarkMode)
                return "dark";
            else
                return "default";
        }
    }

    bool IsDarkMode { get; set; }

    int currentRow { get; set; } = -1;

    /// <summary>
    /// The roam list whose channels the drawer is editing. EditItem sets it and SetChannelValue
    /// reads it; SetChannelValue reports failure while it is null.
    /// </summary>
    NR40_Roam? currentItem { get; set; }
    /// <summary>
    /// Slice of List_Model for the current page, filled by PageChanged. The table itself renders
    /// all of List_Model through Virtualize.
    /// </summary>
    public List<NR40_Roam> PageList { get; set; } = default!;

    int _page { get; set; } = 1;

    /// <summary>
    /// Page size used by both GetPageLen and PageChanged.
    /// </summary>
    int PageListLen = 8;

    int pageLength { get; set; } = 1;

    /// <summary>
    /// Visibility of the import-error modal. ImportData sets it when any row fails, and
    /// OnDownErrorList or OnCancel clears it.
    /// </summary>
    bool dialog { get; set; }

    /// <summary>
    /// Rows parsed by the latest import. They are kept after a failed import so OnDownErrorList can
    /// write them out with their ErrorMsg.
    /// </summary>
    public List<NR40_Roam>? ImportRoamList { get; set; }

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it is only set after the first
    /// render. Export and import drive their progress bar through it.
    /// </summary>
    ProgressDlg? progressDlg { get; set; }

    /// <summary>
    /// While true, the table body shows a single loading-image row instead of the roam rows.
    /// </summary>
    bool IsLoading { get; set; }

    /// <summary>
    /// Declared as a parameter, but OnInitializedAsync replaces it with the table's roam list and a
    /// successful import swaps in the imported list. SaveConfig stores whichever list it holds at
    /// that moment.
    /// </summary>
    [Parameter]
    public List<NR40_Roam> List_Model { get; set; } = default!;

    /// <summary>
    /// Drawer checkbox entries, one per channel, rebuilt by EditItem each time the drawer is opened
    /// for a row.
    /// </summary>
    public List<AreaChannelType> ArealList { get; set; } = default!;

    /// <summary>
    /// Builds four top-level parts in this order: a card holding the Add, export and import buttons
    /// and the roam table; the channel drawer; the import-error modal; and the progress dialog.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardTitle>(2);
            cardBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenComponent<MxButton>(4);
                titleBuilder.AddComponentParameter(5, "Style", "margin-top:10px");
                titleBuilder.AddComponentParameter(6, "Color", "primary");
                titleBuilder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                titleBuilder.AddComponentParameter(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, T("Add"))));
                titleBuilder.CloseComponent();
                titleBuilder.AddMarkupContent(10, " ");
                titleBuilder.OpenComponent<MxButton>(11);
                titleBuilder.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                titleBuilder.AddComponentParameter(13, "Color", "primary");
                titleBuilder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                titleBuilder.AddComponentParameter(15, "ChildContent", (RenderFragment)(b => b.AddContent(16, T("导出"))));
                titleBuilder.CloseComponent();
                titleBuilder.AddMarkupContent(17, " ");
                titleBuilder.OpenComponent<MxButton>(18);
                titleBuilder.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                titleBuilder.AddComponentParameter(20, "Color", "primary");
                titleBuilder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                titleBuilder.AddComponentParameter(22, "ChildContent", (RenderFragment)(b => b.AddContent(23, T("导入"))));
                titleBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();

            cardBuilder.OpenComponent<MxCardText>(25);
            cardBuilder.AddComponentParameter(26, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<MsTable>(27);
                textBuilder.AddComponentParameter(28, "FixedHeader", true);
                textBuilder.AddComponentParameter(29, "Class", "cpstable1");
                textBuilder.AddComponentParameter(30, "ChildContent", (RenderFragment)(tableBuilder =>
                {
                    // Eight header columns. The loading row's colspan of 8 and the eight cells
                    // written by BuildRoamRow match this count.
                    tableBuilder.OpenElement(31, "thead");
                    tableBuilder.OpenElement(32, "tr");

                    tableBuilder.OpenElement(33, "th");
                    tableBuilder.AddAttribute(34, "style", "width: 80px;min-width: 60px;left: 0px;");
                    tableBuilder.AddContent(35, T("Index"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(37, "th");
                    tableBuilder.AddAttribute(38, "class", "text-left");
                    tableBuilder.AddContent(39, T("漫游列表别名"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(41, "th");
                    tableBuilder.AddAttribute(42, "class", "text-left");
                    tableBuilder.AddContent(43, T("信号强度阈值"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(45, "th");
                    tableBuilder.AddAttribute(46, "class", "text-left");
                    tableBuilder.AddContent(47, T("主动站点漫游"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(49, "th");
                    tableBuilder.AddAttribute(50, "class", "text-left");
                    tableBuilder.AddContent(51, T("返回当前信道"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(53, "th");
                    tableBuilder.AddAttribute(54, "class", "text-left");
                    tableBuilder.AddContent(55, T("跟随主站点设置"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(57, "th");
                    tableBuilder.AddAttribute(58, "class", "text-left");
                    tableBuilder.AddContent(59, T("信道数量"));
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(61, "th");
                    tableBuilder.AddAttribute(62, "class", "text-center");
                    tableBuilder.AddAttribute(63, "style", "width: 100px;min-width: 100px;right: 0px;");
                    tableBuilder.AddContent(64, T("Operation"));
                    tableBuilder.CloseElement();

                    tableBuilder.CloseElement();
                    tableBuilder.CloseElement();

                    tableBuilder.OpenElement(66, "tbody");
                    if (IsLoading)
                    {
                        tableBuilder.AddMarkupContent(67, "<tr><td colspan=\"8\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                    }
                    else
                    {
                        // Virtualize renders only the rows near the viewport. SpacerElement "tr"
                        // keeps its spacer elements valid inside tbody. Items is List_Model
                        // itself, so field edits on its rows show up on the next render.
                        tableBuilder.OpenComponent<Virtualize<NR40_Roam>>(68);
                        tableBuilder.AddComponentParameter(69, "Items", List_Model);
                        tableBuilder.AddComponentParameter(70, "ItemSize", 10f);
                        tableBuilder.AddComponentParameter(71, "OverscanCount", 10);
                        tableBuilder.AddComponentParameter(72, "SpacerElement", "tr");
                        // Each visible row is written by BuildRoamRow, with the roam item as
                        // context.
                        tableBuilder.AddComponentParameter(73, "ChildContent", (RenderFragment<NR40_Roam>)(context => rowBuilder => BuildRoamRow(rowBuilder, context)));
                        tableBuilder.CloseComponent();
                    }
                    tableBuilder.CloseElement();
                }));
                textBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Drawer for picking the channels of the edited list. Save runs SetChannelValue, and
        // Value/ValueChanged keep showDrawer in step when the user closes the drawer.
        builder.OpenComponent<MxDrawer>(156);
        builder.AddComponentParameter(157, "Title", T("Area_ChannelList"));
        builder.AddComponentParameter(158, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
        builder.AddComponentParameter(159, "SaveProps", new Action<ModalButtonProps>(prop =>
        {
            prop.Color = "primary";
            prop.Depressed = true;
        }));
        builder.AddComponentParameter(160, "Width", (StringNumber)500);
        builder.AddComponentParameter(161, "Value", showDrawer);
        builder.AddComponentParameter(162, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => showDrawer = value));
        builder.AddComponentParameter(163, "ChildContent", (RenderFragment)(drawerBuilder =>
        {
            // Overscan of 50 renders up to 50 extra channel entries beyond those in view.
            drawerBuilder.OpenComponent<Virtualize<AreaChannelType>>(164);
            drawerBuilder.AddComponentParameter(165, "Items", ArealList);
            drawerBuilder.AddComponentParameter(166, "OverscanCount", 50);
            drawerBuilder.AddComponentParameter(167, "ChildContent", (RenderFragment<AreaChannelType>)(context => itemBuilder =>
            {
                itemBuilder.OpenElement(168, "ItemTemplate");
                itemBuilder.OpenElement(169, "div");
                itemBuilder.AddAttribute(170, "class", "m-vir-item");
                itemBuilder.OpenComponent<MxSubheader>(171);
                itemBuilder.AddComponentParameter(172, "Style", "overflow:visible");
                itemBuilder.AddComponentParameter(173, "ChildContent", (RenderFragment)(subBuilder =>
                {
                    subBuilder.OpenComponent<MxCheckbox<bool?>>(174);
                    // OnChange passes the entry's Id so CheckChange can uncheck this same box when
                    // too many are checked. ValueChanged writes the new state into the entry,
                    // which SetChannelValue later reads.
                    subBuilder.AddComponentParameter(175, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(context.Id)));
                    subBuilder.AddComponentParameter(176, "Value", context.Status);
                    subBuilder.AddComponentParameter(177, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => context.Status = value));
                    subBuilder.AddComponentParameter(178, "ValueExpression", (Expression<Func<bool?>>)(() => context.Status));
                    subBuilder.AddComponentParameter(179, "LabelContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(180, context.Name)));
                    subBuilder.CloseComponent();
                }));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
                itemBuilder.CloseElement();
            }));
            drawerBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Shown after an import with errors. Persistent keeps it from closing on outside clicks;
        // Save downloads the failed rows and Cancel only closes it.
        builder.OpenComponent<MxModal>(182);
        builder.AddComponentParameter(183, "Title", T("Error"));
        builder.AddComponentParameter(184, "Persistent", true);
        builder.AddComponentParameter(185, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
        builder.AddComponentParameter(186, "CancelText", T("Cancel"));
        builder.AddComponentParameter(187, "SaveText", T("Download"));
        builder.AddComponentParameter(188, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
        builder.AddComponentParameter(189, "MaxWidth", (StringNumber)400);
        builder.AddComponentParameter(190, "Value", dialog);
        builder.AddComponentParameter(191, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
        builder.AddComponentParameter(192, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(193, T("ImportErrorMsg"))));
        builder.CloseComponent();

        // The reference capture fills progressDlg once this component renders.
        builder.OpenComponent<ProgressDlg>(195);
        builder.AddComponentReferenceCapture(196, value => progressDlg = (ProgressDlg)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes one table row. While context.IsEdit is false the cells show text, including the *Name
    /// labels set by FormatterData; while it is true they show inputs bound straight to the row's
    /// typed fields.
    /// </summary>
    private void BuildRoamRow(RenderTreeBuilder builder, NR40_Roam context)
    {
        builder.OpenElement(74, "tr");
        builder.AddAttribute(75, "id", "row-" + context.DataSheetIndex.ToString());
        // A plain click anywhere on the row calls DoubleClickRow, which puts this row into edit
        // mode.
        builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
        // Rows are keyed by DataSheetIndex. OnAdd, DeleteItem and ImportData each assign distinct
        // indices, so keys do not repeat within the list.
        builder.SetKey(context.DataSheetIndex);

        builder.OpenElement(77, "td");
        builder.AddAttribute(78, "style", "left: 0px;max-width:50px");
        builder.AddContent(79, context.Index);
        builder.CloseElement();

        builder.OpenElement(81, "td");
        if (!context.IsEdit)
        {
            builder.AddContent(82, context.RoamListAlias);
        }
        else
        {
            builder.OpenComponent<MxInput<string>>(83);
            // Each keystroke runs ValidateAlias, which cuts the alias to 16 GB2312 bytes and saves
            // the list.
            builder.AddComponentParameter(84, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
            builder.AddComponentParameter(85, "Label", "");
            builder.AddComponentParameter(86, "Type", "string");
            builder.AddComponentParameter(87, "Dense", true);
            builder.AddComponentParameter(88, "SingleLine", true);
            builder.AddComponentParameter(89, "Outlined", true);
            builder.AddComponentParameter(90, "Style", "");
            builder.AddComponentParameter(91, "Value", context.RoamListAlias);
            builder.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.RoamListAlias = value));
            builder.AddComponentParameter(93, "ValueExpression", (Expression<Func<string>>)(() => context.RoamListAlias));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(95, "td");
        if (!context.IsEdit)
        {
            builder.AddContent(96, context.RSSIThreshold);
        }
        else
        {
            builder.OpenComponent<MxInput<int>>(97);
            builder.AddComponentParameter(98, "Label", "");
            builder.AddComponentParameter(99, "Type", "number");
            builder.AddComponentParameter(100, "Dense", true);
            builder.AddComponentParameter(101, "SingleLine", true);
            // The number input offers -120 to -80 in steps of 1. The ValueChanged callback stores
            // whatever int it receives.
            builder.AddComponentParameter(102, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
            {
                prop.Min = -120;
                prop.Step = 1;
                prop.Max = -80;
            }));
            builder.AddComponentParameter(103, "Outlined", true);
            builder.AddComponentParameter(104, "Style", "");
            builder.AddComponentParameter(105, "Value", context.RSSIThreshold);
            builder.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<int>(this, value => context.RSSIThreshold = value));
            builder.AddComponentParameter(107, "ValueExpression", (Expression<Func<int>>)(() => context.RSSIThreshold));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(109, "td");
        if (!context.IsEdit)
        {
            builder.AddContent(110, context.ActiveSiteRoamName);
        }
        else
        {
            builder.OpenComponent<MxCheckbox<bool>>(111);
            builder.AddComponentParameter(112, "Label", "");
            builder.AddComponentParameter(113, "Style", "min-width: 24px; width: 24px;");
            // OnChange refreshes ActiveSiteRoamName so the text cell is correct when the row
            // leaves edit mode. The next two checkboxes do the same for their own labels.
            builder.AddComponentParameter(114, "OnChange", EventCallback.Factory.Create<bool>(this, () => ActiveSiteRoamOnChange(context)));
            builder.AddComponentParameter(115, "Value", context.ActiveSiteRoam);
            builder.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.ActiveSiteRoam = value));
            builder.AddComponentParameter(117, "ValueExpression", (Expression<Func<bool>>)(() => context.ActiveSiteRoam));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(119, "td");
        if (!context.IsEdit)
        {
            builder.AddContent(120, context.ReturnToSelectedCHName);
        }
        else
        {
            builder.OpenComponent<MxCheckbox<bool>>(121);
            builder.AddComponentParameter(122, "Label", "");
            builder.AddComponentParameter(123, "Style", "min-width: 24px; width: 24px;");
            builder.AddComponentParameter(124, "OnChange", EventCallback.Factory.Create<bool>(this, () => ReturnToSelectedCHOnChange(context)));
            builder.AddComponentParameter(125, "Value", context.ReturnToSelectedCH);
            builder.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.ReturnToSelectedCH = value));
            builder.AddComponentParameter(127, "ValueExpression", (Expression<Func<bool>>)(() => context.ReturnToSelectedCH));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(129, "td");
        if (!context.IsEdit)
        {
            builder.AddContent(130, context.FollowAllMasterSiteConfigName);
        }
        else
        {
            builder.OpenComponent<MxCheckbox<bool>>(131);
            builder.AddComponentParameter(132, "Label", "");
            builder.AddComponentParameter(133, "Style", "min-width: 24px; width: 24px;");
            builder.AddComponentParameter(134, "OnChange", EventCallback.Factory.Create<bool>(this, () => FollowAllMasterSiteConfigOnChange(context)));
            builder.AddComponentParameter(135, "Value", context.FollowAllMasterSiteConfig);
            builder.AddComponentParameter(136, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.FollowAllMasterSiteConfig = value));
            builder.AddComponentParameter(137, "ValueExpression", (Expression<Func<bool>>)(() => context.FollowAllMasterSiteConfig));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(139, "td");
        // Channel count is read-only here. SetChannelValue, OnAdd and ImportData keep it equal to
        // RoadChList.Count.
        builder.AddContent(140, context.RoamCHCount);
        builder.CloseElement();

        builder.OpenElement(142, "td");
        builder.AddAttribute(143, "class", "text-center");
        builder.OpenComponent<MxIcon>(144);
        builder.AddComponentParameter(145, "Small", true);
        builder.AddComponentParameter(146, "Class", "mr-2");
        // The edit icon fills ArealList for this row and opens the channel drawer.
        builder.AddComponentParameter(147, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
        builder.AddComponentParameter(148, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(149, "iconfont mx-edit")));
        builder.CloseComponent();
        // The row with DataSheetIndex 0 gets no delete icon. Because DeleteItem renumbers rows,
        // the row that moves into position 0 after a deletion loses its icon too.
        if (context.DataSheetIndex > 0)
        {
            builder.OpenComponent<MxIcon>(150);
            builder.AddComponentParameter(151, "Small", true);
            builder.AddComponentParameter(152, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
            builder.AddComponentParameter(153, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(154, "iconfont mx-delete")));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Takes the roam list from the shared table by reference. If the stored value is not a
    /// List&lt;NR40_Roam&gt;, it starts with one default list at index 0, which reaches the table
    /// only at the next SaveConfig.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        var rlist = NR40Cps.NR40_Table["NR40_RoamList"] as List<NR40_Roam>;
        if (rlist != null)
        {
            List_Model = rlist;
        }
        else
        {
            List_Model = new List<NR40_Roam>() {
                new NR40_Roam { RoamListAlias = T("漫游列表")+ " 1",
                RoadChList = new List<int>(),DataSheetIndex= 0}
        };
        }
        // Display numbers are 1-based, so DataSheetIndex 0 shows as "1". FormatterData fills the
        // label fields that the read-only cells show.
        List_Model.ForEach(l =>
        {
            l.Index = (l.DataSheetIndex + 1).ToString();
            FormatterData(l);
        });

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Rebuilds the display strings from the typed fields: the threshold as its number, and each of
    /// the three flags as a localized label. True maps to the label that SetEnum gives Id 1 and
    /// false to the one with Id 0, so an exported file imports back to the same values.
    /// </summary>
    private async void FormatterData(NR40_Roam item)
    {
        item.RSSIThresholdName = item.RSSIThreshold.ToString();
        item.ActiveSiteRoamName = item.ActiveSiteRoam ? T("开启") : T("关闭");
        item.ReturnToSelectedCHName = item.ReturnToSelectedCH ? T("开启") : T("关闭");
        item.FollowAllMasterSiteConfigName = item.FollowAllMasterSiteConfig ? T("开启") : T("关闭");
    }


    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private async Task EditItem(NR40_Roam item)
    {
        // GetChannelData returns the table's channel list or an empty list. With no channels the
        // loop adds nothing and the drawer opens empty.
        var channelList = GetChannelData();
        ArealList = new List<AreaChannelType>();
        currentItem = item;
        if (channelList == null)
        {
            showDrawer = true;
            return;
        }
        // 绑定信道
        foreach (var chItem in channelList)
        {
            // A channel starts checked when its number appears in the list's RoadChList. A null
            // RoadChList leaves every box unchecked.
            if (item.RoadChList != null && item.RoadChList.Any(l => l.Equals(chItem.ChNum)))
            {
                ArealList.Add(new AreaChannelType
                {
                    Id = chItem.ChNum,
                    Name = chItem.ChName,
                    Status = true
                });
            }
            else
            {
                ArealList.Add(new AreaChannelType
                {
                    Id = chItem.ChNum,
                    Name = chItem.ChName,
                    Status = false
                });
            }
        }
        // Sorted by channel number, so the drawer order does not depend on the order of the
        // channel table.
        ArealList = ArealList.OrderBy(l => l.Id).ToList();
        showDrawer = true;
    }

    /// <summary>
    /// 获取信道
    /// </summary>
    /// <returns></returns>
    private List<NR40_Channel> GetChannelData()
    {
        // The `as` cast gives null when the stored value is not a List<NR40_Channel>; callers then
        // receive a new empty list instead.
        var channelList = NR40Cps.NR40_Table["NR40_ChannelList"] as List<NR40_Channel>;
        List<NR40_Channel> channelData = new List<NR40_Channel>();
        if (channelList != null)
        {
            return channelList;
        }
        else
        {
            return channelData;
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private async Task DeleteItem(NR40_Roam item)
    {
        // Keeps at least one list: with a single row, the call does nothing.
        if (List_Model.Count == 1)
            return;
        List_Model.Remove(item);
        // Renumbers the remaining rows so DataSheetIndex runs 0..Count-1 and Index stays 1-based.
        // For example, removing the middle of rows 0, 1, 2 leaves indices 0 and 1, shown as "1"
        // and "2".
        for (int i = 0; i < List_Model.Count; i++)
        {
            var m = List_Model[i];
            m.DataSheetIndex = i;
            m.Index = (i + 1).ToString();
        }
        SaveConfig();
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// 双击
    /// </summary>
    /// <param name="item"></param>
    private void DoubleClickRow(NR40_Roam? item)
    {
        // Clicks that land on the row already being edited, including clicks inside its inputs,
        // return here without changes.
        if (item != null && item.IsEdit) return;

        // Only one row edits at a time. The previous one gets its labels rebuilt from the edited
        // values and goes back to text cells.
        var EditItem = List_Model.FirstOrDefault(l => l.IsEdit);
        if (EditItem != null)
        {
            FormatterData(EditItem);
            EditItem.IsEdit = false;
        }
        item!.IsEdit = true;
        StateHasChanged();
    }

    /// <summary>
    /// Keeps the flag's label in step with its checkbox while the row is in edit mode; the two
    /// handlers below do the same for their own flags.
    /// </summary>
    private async void ActiveSiteRoamOnChange(NR40_Roam item)
    {
        item.ActiveSiteRoamName = item.ActiveSiteRoam ? T("开启") : T("关闭");
    }
    private async void ReturnToSelectedCHOnChange(NR40_Roam item)
    {
        item.ReturnToSelectedCHName = item.ReturnToSelectedCH ? T("开启") : T("关闭");
    }
    private async void FollowAllMasterSiteConfigOnChange(NR40_Roam item)
    {
        item.FollowAllMasterSiteConfigName = item.FollowAllMasterSiteConfig ? T("开启") : T("关闭");
    }

    /// <summary>
    /// Takes page _page (1-based) of PageListLen rows. With 17 rows and page 3, it skips 16 and
    /// takes the last 1.
    /// </summary>
    void PageChanged()
    {
        PageList = List_Model
        .Skip((_page - 1) * PageListLen)
        .Take(PageListLen)
        .ToList();
    }

    /// <summary>
    /// 设置信道
    /// </summary>
    /// <returns></returns>
    private async Task SetChannelValue()
    {
        // currentItem is only set by EditItem, so saving the drawer before any row has opened it
        // reports failure.
        if (currentItem == null)
        {
            await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            await InvokeAsync(StateHasChanged);
            return;
        }
        try
        {
            List_Model.FindIndex(l => l.DataSheetIndex == currentItem!.DataSheetIndex);
            // Keeps only the checked entries. Their Ids become the new RoadChList, with a null Id
            // becoming 0 through GetValueOrDefault, and RoamCHCount follows the new count.
            var checkItem = ArealList.Where(x => x.Status == true).ToList();
            currentItem!.RoadChList?.Clear();
            currentItem.RoadChList = checkItem?.Select(l => l.Id.GetValueOrDefault()).ToList() ?? new List<int>();
            currentItem.RoamCHCount = currentItem.RoadChList.Count;
        }
        catch (Exception e)
        {
            // A failure while building the channel list is logged, and the save below still runs.
            LogsUtil.Error(e.StackTrace ?? "");
        }
        if (SaveConfig())
        {
            await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
        }
        else
        {
            await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
        }
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// When more than 16 entries are checked, the entry with the given Id is unchecked again and an
    /// error is shown. With 17 checked, this brings the count back to 16.
    /// </summary>
    private async Task CheckChange(int? id)
    {
        if (ArealList.Count(x => x.Status == true) > 16)
        {
            var temp = ArealList.FirstOrDefault(x => x.Id == id);
            if (temp != null)
            {
                temp.Status = false;
            }
            await ShowMsgInfo(T("ChannelCountIsLessThan16"), AlertTypes.Error);
        }
        await Task.CompletedTask;
    }

    /// <summary>
    /// Puts List_Model itself into the table, so later edits to these rows are visible there even
    /// before the next save. It returns false, after logging, only when the table operations throw.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            // The key is removed first so the Add below finds no entry under it.
            NR40Cps.NR40_Table.Remove("NR40_RoamList");
            NR40Cps.NR40_Table.Add("NR40_RoamList", List_Model);
            return true;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            return false;
        }

    }

    /// <summary>
    /// Queues a snackbar with the given text and alert type; callers may await it or not.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }

    /// <summary>
    /// Appends a new roam list with a free default alias and up to two seed channels, moves paging
    /// to the last page and saves. Exceptions are caught and the list is left as it was at the
    /// point of failure.
    /// </summary>
    private void OnAdd()
    {
        try
        {
            var channelList = GetChannelData();
            // Caps the table at 250 lists.
            if (List_Model.Count >= 250)
            {
                ShowMsgInfo(T("AddOutOfRangeZone"), AlertTypes.Error);
                return;
            }

            var zoneName = T("漫游列表");
            int index = 1;
            // Picks the lowest free number for the default alias. With "… 1" and "… 2" taken,
            // index stops at 3; the search also stops at 250.
            while (index < 250 && List_Model.Any(l => l.RoamListAlias.Equals($"{zoneName} {index}")))
            {
                index++;
            }

            // The new DataSheetIndex is one past the current maximum: rows at 0, 1 and 2 give 3,
            // shown as Index "4".
            var roamData = new NR40_Roam
            {
                RoamListAlias = $"{zoneName} {index}",
                RoadChList = new List<int>(),
                // The first list of an empty list gets index 0.
                DataSheetIndex = (List_Model.Max(l => (int?)l.DataSheetIndex) ?? -1) + 1
            };
            // Seeds the new list from the channel table. With two or more channels it gets the
            // second channel, then the first; with exactly one channel it gets just that one.
            if (channelList != null && channelList.Any())
            {
                if (channelList.Count >= 2)
                {
                    var channel = channelList[1];
                    roamData.RoadChList.Add(channel!.ChNum!.Value);
                }
                var channel0 = channelList[0];
                roamData.RoadChList.Add(channel0!.ChNum!.Value);
            }
            roamData.Index = (roamData.DataSheetIndex + 1).ToString();
            roamData.RoamCHCount = roamData.RoadChList.Count;
            FormatterData(roamData);
            List_Model.Add(roamData);
            // Moves the paging state to the last page, where the new row lands: 17 rows with page
            // size 8 give page 3.
            GetPageLen();
            _page = pageLength;
            PageChanged();
            SaveConfig();
        }
        catch (Exception e)
        {

        }
    }

    /// <summary>
    /// Ceiling division of the row count by PageListLen: 16 rows give 2 pages, 17 give 3, and 0
    /// rows give 0.
    /// </summary>
    private void GetPageLen()
    {
        var listCount = List_Model?.Count ?? 0;
        pageLength = listCount / PageListLen;
        if (listCount % PageListLen > 0)
        {
            pageLength++;
        }
    }

    /// <summary>
    /// Limits the alias to 16 bytes in GB2312, where a Chinese character takes 2 bytes and an ASCII
    /// character 1, then saves the whole list.
    /// </summary>
    public void ValidateAlias(NR40_Roam item)
    {
        if (CommUtil.GetGB2312Encoding().GetByteCount(item.RoamListAlias) > 16)
        {
            item.RoamListAlias = CommUtil.SubstringByBytes(item.RoamListAlias, 16);
        }
        SaveConfig();
    }

    /// <summary>
    /// Asks for a target path, fills each row's RoamChListMembers from its channel numbers, then
    /// writes List_Model as CSV on a worker thread while the progress dialog tracks it. The file
    /// name carries the current timestamp, and cancelling the picker returns before anything
    /// changes.
    /// </summary>
    private async void OnExport()
    {
        try
        {
            var sfileName = "Roam_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            var selectedFile = await FileService.SaveCsvFile(sfileName);
            if (string.IsNullOrEmpty(selectedFile))
                return;

            progressDlg!.SetProgressTip(T("Exporting"));
            progressDlg.ShowDlg();
            progressDlg.SetProgress(0);
            var channelList = GetChannelData();
            // Index is renumbered 1-based by position. RoamChListMembers joins the names of the
            // row's channels with "|" in channel-table order, and ImportData splits on the same
            // separator.
            for (int i = 0; i < List_Model.Count; i++)
            {
                var model = List_Model[i];
                model.Index = (i + 1).ToString();
                if (model.RoadChList != null && channelList != null && channelList.Any(l => model.RoadChList.Any(x => x.Equals(l.ChNum))))
                {
                    model.RoamChListMembers = string.Join("|", channelList.Where(l => model.RoadChList.Any(x => x.Equals(l.ChNum))).Select(l => l.ChName));
                }
                else
                {
                    model.RoamChListMembers = string.Empty;
                }
            }
            // Hides the Error column and sets each column's header to its localized name before
            // writing.
            SetCsvFileName();
            var csv = new CSVHelper();
            // Progress reports go through SetExportProgress.
            csv.SetProgress = SetExportProgress;
            await Task.Run(async () =>
            {
                // The same List_Model instance is written from the worker thread.
                await csv.ExportData<NR40_Roam, RoamMap>(selectedFile, List_Model, CommUtil.GetGB2312Encoding());
            });
            await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
            progressDlg!.Close();
        }
        catch (Exception e)
        {
            LogsUtil.Error(e.Message);
            progressDlg!.Close();
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// Ignores reports below the progress already shown, so the bar never moves backward.
    /// </summary>
    private void SetExportProgress(double progressNum)
    {
        if (progressDlg!.CurrentProgress < progressNum)
        {
            progressDlg!.SetProgress(progressNum);
        }
    }



    /// <summary>
    /// Picks a CSV file, shows the progress dialog and runs ImportData on a worker thread. An
    /// exception that escapes ImportData closes the dialog and shows a failure message.
    /// </summary>
    private async void OnImport()
    {
        try
        {
            var file = await FileService.SelectCSVFile();
            if (string.IsNullOrEmpty(file))
                return;

            progressDlg!.SetProgressTip(T("Importing"));
            progressDlg.ShowDlg();
            // Hides the Error column and sets localized column names before the file is read.
            SetCsvFileName();
            await Task.Run(async () =>
            {
                await ImportData(file);
            });
        }
        catch (Exception e)
        {
            progressDlg!.Close();
            LogsUtil.Error(e.Message);
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// Parses the file into new rows, then checks and converts each one. Only if every row passes
    /// does it replace List_Model and save; otherwise List_Model is kept and the error modal opens
    /// for the rows in ImportRoamList.
    /// </summary>
    private async Task ImportData(string file)
    {
        ImportRoamList = new List<NR40_Roam>();
        try
        {
            var csv = new CSVHelper();
            // Reads at most 250 records with the RoamMap columns in GB2312. On a parse exception,
            // its message is passed through T and shown, and nothing else changes.
            ImportRoamList = csv.GetCsvFileData<NR40_Roam, RoamMap>(file, RoamMap.cSVModels, 250, CommUtil.GetGB2312Encoding());
        }
        catch (Exception ex)
        {
            progressDlg!.Close();
            await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
            return;
        }
        var index = 0;
        var success = true;
        var count = ImportRoamList.Count;
        // A file with no records counts as a failed import.
        if (count == 0)
        {
            progressDlg!.Close();
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            return;
        }
        // props lists the row type's properties for the reflection below. csvMap keeps only the
        // bool and numeric columns, whose values are read from their text "<FieldName>Name"
        // properties.
        var props = typeof(NR40_Roam).GetProperties();
        var csvMap = RoamMap.cSVModels.Where(l => l.IsBool || l.IsNum);
        List<NR40_Channel>? channelList = GetChannelData();
        // SetEnum must run before the loop so each bool column has its two labels to match
        // against.
        SetEnum();
        foreach (var item in ImportRoamList)
        {
            if (index >= 250)
                break;
            // Rows are renumbered in file order from 0, with a 1-based Index.
            item.DataSheetIndex = index;
            item.Index = (index + 1).ToString();
            // Integer percent of rows done: row 3 of 8 gives 300 / 8 = 37.
            var speed = index * 100 / count;
            if (progressDlg!.CurrentProgress < speed)
            {
                progressDlg!.SetProgress(speed);
            }
            if (string.IsNullOrWhiteSpace(item.RoamListAlias)== false)
            {
                item.RoamListAlias = item.RoamListAlias;
                // The alias is cut to 16 GB2312 bytes, as ValidateAlias does for typed input.
                if (CommUtil.GetGB2312Encoding().GetByteCount(item.RoamListAlias) > 16)
                {
                    item.RoamListAlias = CommUtil.SubstringByBytes(item.RoamListAlias, 16);

                }
            }
            if(string.IsNullOrEmpty(item.RoamChListMembers) == false)
            {
                // Channel names separated by "|" are mapped back to channel numbers. Any name
                // missing from the channel table marks the row and the whole import as failed, and
                // the unknown names are listed in ErrorMsg.
                var scanChArys = item.RoamChListMembers.Split("|");
                if (channelList != null)
                {
                    if (scanChArys.Any(l => !channelList.Any(x => x.ChName.Equals(l))))
                    {
                        var notChString = string.Join("|", scanChArys.Where(l => !channelList.Any(x => x.ChName.Equals(l))));
                        item.ErrorMsg = $"{T("ChannelList")} 不包含{notChString}";
                        success = false;
                    }
                    else
                    {
                        // Channel numbers follow channel-table order, not the order in the file.
                        item.RoadChList = channelList.Where(l => scanChArys.Any(x => x.Equals(l.ChName))).ToList().Select(l => l.ChNum!.Value).ToList();
                        item.RoamCHCount = item.RoadChList.Count;
                    }
                }
            }
            foreach (var csvItem in csvMap)
            {
                var name = csvItem.FieldName + "Name";
                // Only columns with both a FieldName property and a FieldName + "Name" text
                // property are converted.
                if (props.Any(l => l.Name.Equals(name)) && props.Any(l => l.Name.Equals(csvItem.FieldName)))
                {
                    var props1 = props.First(l => l.Name.Equals(name));
                    var props2 = props.First(l => l.Name.Equals(csvItem.FieldName));
                    var resVal = props1.GetValue(item);
                    if (resVal != null && !string.IsNullOrWhiteSpace(resVal.ToString()))
                    {
                        var valueStr = resVal.ToString();
                        // A label match sets a bool column. For IsNeedT columns the text is
                        // compared with the localized label, otherwise with the raw name; Id 0
                        // gives false and any other Id gives true.
                        if ((csvItem.IsBool && csvItem.IsNeedT && csvItem.EnumList!.Any(l => T(l.Name).Equals(valueStr))) ||
                            (!csvItem.IsNeedT && csvItem.EnumList!.Any(l => l.Name.Equals(valueStr))))
                        {
                            var com = csvItem.IsNeedT ? csvItem.EnumList!.Find(l => T(l.Name).Equals(valueStr)) : csvItem.EnumList!.Find(l => l.Name.Equals(valueStr));
                            if (csvItem.IsBool && props.Any(l => l.Name.Equals(csvItem.FieldName)))
                            {
                                props2.SetValue(item, com!.Id! == 0 ? false : true);
                            }
                        }
                        else if (csvItem.IsNum)
                        {
                            // Numeric text is clamped to the column's MinNum..MaxNum: for a column
                            // with MinNum -120 and MaxNum -80, "-130" is stored as -120. Text that
                            // is not an int fails the row.
                            if (int.TryParse(valueStr, out int slotVal))
                            {
                                if(slotVal > csvItem.MaxNum)
                                {
                                    props2!.SetValue(item, (int)csvItem.MaxNum);
                                }
                                else if(slotVal < csvItem.MinNum)
                                {
                                    props2!.SetValue(item, (int)csvItem.MinNum);
                                }
                                else
                                {
                                    props2!.SetValue(item, slotVal);
                                }
                            }
                            else
                            {
                                success = false;
                                // Each message is appended with a leading ";" so several column
                                // errors stay on one row.
                                item.ErrorMsg += ";" + T(csvItem.ExportName) + " " + T($"IntForamtError");
                            }
                        }
                    }
                }
            }
            index++;
        }

        // The imported list replaces List_Model only when no row failed.
        if (success)
        {
            progressDlg!.SetProgress(100);
            // List_Model now refers to the imported list, and SaveConfig puts that same list into
            // the table.
            this.List_Model = ImportRoamList;
            SaveConfig();
            progressDlg!.Close();
            // InvokeAsync runs the re-render on the renderer's context, since this code runs on a
            // worker thread.
            await InvokeAsync(StateHasChanged);
            await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
        }
        else
        {
            progressDlg!.Close();
            // With errors, the modal offers ImportRoamList, including each row's ErrorMsg, as a
            // download.
            dialog = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Gives every bool column of RoamMap the same two-entry list: one label with Id 1 and one with
    /// Id 0. These match what FormatterData writes for true and false.
    /// </summary>
    private void SetEnum()
    {
        List<ComBoboxType> boolEnum = new List<ComBoboxType> {
            new ComBoboxType { Name = T("开启"), Id = 1 },
            new ComBoboxType { Name = T("关闭"), Id = 0 },
        };
        var fieldInfos = GetType().GetFields();

        foreach (var item in RoamMap.cSVModels.Where(l => l.IsBool))
        {
            if (item.IsBool)
            {
                item.EnumList = boolEnum;
            }
            else
            {
                string enumName = item.FieldName + "List";
                if (fieldInfos.Any(l => l.Name.Equals(enumName)))
                {
                    var res = fieldInfos.First(l => l.Name.Equals(enumName)).GetValue(this);
                    if (res != null)
                        item.EnumList = (List<ComBoboxType>)res;
                }
            }
        }
    }

    /// <summary>
    /// Shows the Error column only when IsExportError is true, and sets every column's ExportName
    /// to its localized Name. Export and import call it with the default; the error download passes
    /// true.
    /// </summary>
    private void SetCsvFileName(bool IsExportError = false)
    {
        if (RoamMap.cSVModels.Any(l => l.Name.Equals("Error")))
        {
            RoamMap.cSVModels.Find(l => l.Name.Equals("Error"))!.IsExport = IsExportError;
        }
        RoamMap.cSVModels.ForEach(l => l.ExportName = T(l.Name));
    }

    /// <summary>
    /// Writes ImportRoamList to a timestamped CSV with the RoamMap columns, Error included, in
    /// GB2312, then closes the modal. Cancelling the file picker leaves the modal open.
    /// </summary>
    private async void OnDownErrorList()
    {
        try
        {
            var sfileName = "Roam_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            SetCsvFileName(true);
            var selectedFile = await FileService.SaveCsvFile(sfileName);
            if (string.IsNullOrEmpty(selectedFile))
                return;

            using (var writer = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<RoamMap>();
                csv.WriteRecords(ImportRoamList);
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (Exception e)
        {
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// 取消下载
    /// </summary>
    void OnCancel()
    {
        // Closing the modal keeps ImportRoamList until the next import; List_Model was never
        // changed by the failed import.
        dialog = false;
        StateHasChanged();
    }
}
