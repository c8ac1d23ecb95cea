/*
 * Shows, edits and moves to and from CSV the zone list kept under "NR40_ZoneList" in
 * CpsHelper.Spec.NR40Cps.NR40_Table, where each zone holds member channel numbers and a band A
 * channel. OnInitializedAsync reads the zone and channel lists. After the first render,
 * GetZoneChannelItems numbers the zones and builds each zone's channel picker list on a background
 * task, then clears the loading spinner. Every edit path (add, delete, rename, band A change,
 * drawer save, import) mutates List_Model and then calls SaveConfig, which puts List_Model back
 * into the shared table. Import checks every row first and replaces the list only if all rows
 * pass; otherwise the error modal offers the parsed rows, with their error text, for download.
 */
#pragma warning disable BL0005
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using BlazorComponent;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formatting;
using BlazorDatasheet.Core.Interfaces.Sheet;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using ZentaRo.Model.Spec;
using Mxl.Web.Components;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using System.Collections.Generic;
using Mxl.Web.Services;
using CsvHelper;
using System.Globalization;
using BlazorDatasheet;
using System.Linq;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace ZentaRo.Pages.NR40.Zone
{
    /// <summary>
    /// Page reachable at /NR40/Zone. Its markup is built by hand in BuildRenderTree rather than
    /// from a Razor template.
    /// </summary>
    [Route("/NR40/Zone")]
    public class Zone : ProComponentBase
    {

        [Inject] private UtilService UtilSer { get; set; }
        /// <summary>
        /// Supplies the native save and open file paths used by export, import and the error
        /// download.
        /// </summary>
        [Inject] private AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// Shows the snackbar messages raised through ShowMsgInfo.
        /// </summary>
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        private BlazorDatasheet.Core.Data.Sheet Sheet;
        /// <summary>
        /// Two-way bound to the drawer's Value, so EditItem opens the drawer and the drawer's close
        /// button clears it.
        /// </summary>
        bool showDrawer;
        string Theme => IsDarkMode ? "dark" : "default";
        bool IsDarkMode { get; set; }
        /// <summary>
        /// True from OnInitializedAsync until GetZoneChannelItems finishes; while it is set, the
        /// table body renders a spinner instead of rows.
        /// </summary>
        bool IsLoading { get; set; }
        int currentRow = -1;
        /// <summary>
        /// Paging state used by PageChanged and GetPageLen: _page is 1-based, PageListLen is the
        /// page size of 50, and pageLength is the page count.
        /// </summary>
        int _page { get; set; } = 1;
        int PageListLen = 50;
        int pageLength { get; set; } = 1;
        /// <summary>
        /// One picker list per entry of PageList, in the same order, filled by
        /// SetZoneABChannelList.
        /// </summary>
        public List<List<ComBoboxType>> BandChannelValList { get; set; } = new List<List<ComBoboxType>> { };

        /// <summary>
        /// Zone whose member channels are being edited in the drawer. EditItem sets it and
        /// SetChannelValue writes the drawer's choices into it.
        /// </summary>
        ZentaRo.Model.Spec.NR40_Zone currentItem { get; set; } = null;
        public List<ZentaRo.Model.Spec.NR40_Zone> PageList { get; set; }
        /// <summary>
        /// Controls the import error modal. ImportData sets it when any row fails; a download or
        /// cancel clears it.
        /// </summary>
        public bool dialog { get; set; } = false;
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it stays null until the
        /// first render has run.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// Channels read from "NR40_ChannelList". RealChNum acts as the channel id, and zones refer
        /// to channels by it.
        /// </summary>
        List<ZentaRo.Model.Spec.NR40_Channel> ChannelList = new List<ZentaRo.Model.Spec.NR40_Channel>();

        private SourceValidator ddlSource = new SourceValidator(new List<string> { "1.2300", "3.2363", "1", "10", "20" }, false);

        /// <summary>
        /// 绑定类
        /// </summary>
        [Parameter] public List<ZentaRo.Model.Spec.NR40_Zone> List_Model { get; set; }
        /// <summary>
        /// Rows parsed from the last imported CSV, with ErrorMessage set on failing rows.
        /// OnDownErrorList writes these rows out again.
        /// </summary>
        public List<ZentaRo.Model.Spec.NR40_Zone> ImportZoneList { get; set; }
        /// <summary>
        /// The drawer's checkbox rows, rebuilt by EditItem each time the drawer opens: one entry
        /// per channel, with Status true for channels already in the zone.
        /// </summary>
        public List<AreaChannelType> ArealList { get; set; }

        /// <summary>
        /// Emits a card holding the Add, export and import buttons and the zone table, then the
        /// channel drawer, the import error modal and the progress dialog. Sequence numbers are
        /// fixed literals so the renderer's diff can match each frame across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardTitle>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
                {
                    title.OpenComponent<MxButton>(4);
                    title.AddAttribute(5, "Style", "margin-top:10px");
                    title.AddAttribute(6, "Color", "primary");
                    title.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    title.AddAttribute(8, "ChildContent", (RenderFragment)(addText => addText.AddContent(9, T("Add"))));
                    title.CloseComponent();

                    title.OpenComponent<MxButton>(10);
                    title.AddAttribute(11, "Style", "margin-top:10px;margin-left:20px");
                    title.AddAttribute(12, "Color", "primary");
                    title.AddAttribute(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                    title.AddAttribute(14, "ChildContent", (RenderFragment)(exportText => exportText.AddContent(15, T("导出"))));
                    title.CloseComponent();

                    title.OpenComponent<MxButton>(16);
                    title.AddAttribute(17, "Style", "margin-top:10px;margin-left:20px");
                    title.AddAttribute(18, "Color", "primary");
                    title.AddAttribute(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                    title.AddAttribute(20, "ChildContent", (RenderFragment)(importText => importText.AddContent(21, T("导入"))));
                    title.CloseComponent();
                }));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(22);
                card.AddAttribute(23, "ChildContent", (RenderFragment)(cardText =>
                {
                    // Five header columns: index, alias, band A channel, channel count and
                    // operations.
                    cardText.OpenComponent<MsTable>(24);
                    cardText.AddAttribute(25, "FixedHeader", true);
                    cardText.AddAttribute(26, "Class", "cpstable1");
                    cardText.AddAttribute(27, "ChildContent", (RenderFragment)(table =>
                    {
                        table.OpenElement(28, "thead");
                        table.OpenElement(29, "tr");
                        table.OpenElement(30, "th");
                        table.AddAttribute(31, "style", "width: 80px;min-width: 60px;left: 0px;");
                        table.AddContent(32, T("Index"));
                        table.CloseElement();
                        table.OpenElement(33, "th");
                        table.AddAttribute(34, "class", "text-left");
                        table.AddContent(35, T("AreaSheetName"));
                        table.CloseElement();
                        table.OpenElement(36, "th");
                        table.AddAttribute(37, "class", "text-left");
                        table.AddContent(38, T("Area_BandAChannel"));
                        table.CloseElement();
                        table.OpenElement(39, "th");
                        table.AddAttribute(40, "class", "text-left");
                        table.AddContent(41, T("Area_ChannelCount"));
                        table.CloseElement();
                        table.OpenElement(42, "th");
                        table.AddAttribute(43, "class", "text-center");
                        table.AddAttribute(44, "style", "width: 100px;min-width: 100px;right: 0px;");
                        table.AddContent(45, T("Operation"));
                        table.CloseElement();
                        table.CloseElement();
                        table.CloseElement();

                        table.OpenElement(46, "tbody");
                        if (IsLoading)
                        {
                            // The loading row is emitted as raw markup in place of the virtualized
                            // rows until IsLoading is cleared.
                            table.AddMarkupContent(47, "<tr><td colspan=\"6\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                        }
                        else
                        {
                            // Virtualize renders only the visible zones plus 10 extra rows on each
                            // side. ItemSize is the estimated row height, and SpacerElement "tr"
                            // keeps the spacer elements valid inside tbody.
                            table.OpenComponent<Virtualize<ZentaRo.Model.Spec.NR40_Zone>>(48);
                            table.AddAttribute(49, "Items", List_Model);
                            table.AddAttribute(50, "ItemSize", 10f);
                            table.AddAttribute(51, "OverscanCount", 10);
                            table.AddAttribute(52, "SpacerElement", "tr");
                            table.AddAttribute(53, "ChildContent", (RenderFragment<ZentaRo.Model.Spec.NR40_Zone>)(context => row =>
                            {
                                row.OpenElement(54, "tr");
                                row.AddAttribute(55, "id", "row-" + context.ZoneSheetIndex.ToString());
                                // A single click on the row puts that zone into edit mode through
                                // DoubleClickRow.
                                row.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
                                // Rows are keyed by ZoneSheetIndex, so sheet indexes must stay
                                // unique; DeleteItem renumbers them after each removal for that
                                // reason.
                                row.SetKey(context.ZoneSheetIndex);

                                row.OpenElement(57, "td");
                                row.AddAttribute(58, "style", "left: 0px;max-width:50px");
                                row.AddContent(59, context.ZoneIndex);
                                row.CloseElement();

                                row.OpenElement(60, "td");
                                // View mode shows the alias as plain text. Edit mode shows a bound
                                // input, and on each input event ValidateAlias trims the alias and
                                // saves the list.
                                if (!context.IsEdit)
                                {
                                    row.AddContent(61, context.ZoneAlias);
                                }
                                else
                                {
                                    row.OpenComponent<MxInput<string>>(62);
                                    row.AddAttribute(63, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                                    row.AddAttribute(64, "Label", "");
                                    row.AddAttribute(65, "Type", "string");
                                    row.AddAttribute(66, "Dense", true);
                                    row.AddAttribute(67, "SingleLine", true);
                                    row.AddAttribute(68, "Outlined", true);
                                    row.AddAttribute(69, "Value", context.ZoneAlias);
                                    row.AddAttribute(70, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.ZoneAlias = value));
                                    row.AddAttribute(71, "ValueExpression", (Expression<Func<string>>)(() => context.ZoneAlias));
                                    row.CloseComponent();
                                }
                                row.CloseElement();

                                row.OpenElement(72, "td");
                                if (!context.IsEdit)
                                {
                                    // While rendering, the band A name is looked up in the zone's
                                    // own picker list. For example, ZoneBandAChannel 5 with an
                                    // entry whose Id is 5 and Name is "CH5" shows "CH5". With no
                                    // match, the name already stored on the zone is shown.
                                    if (context.ZoneChannelList != null && context.ZoneBandAChannel.HasValue && context.ZoneChannelList.Any(l => l.Id.Equals(context.ZoneBandAChannel)))
                                    {
                                        context.ZoneBandAChannelName = context.ZoneChannelList.First(l => l.Id.Equals(context.ZoneBandAChannel)).Name;
                                    }
                                    row.AddContent(73, context.ZoneBandAChannelName);
                                }
                                else
                                {
                                    // In edit mode the band A choice is limited to the zone's
                                    // member channels, each valued by RealChNum. Any change is
                                    // saved straight away through SaveConfig.
                                    row.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(74);
                                    row.AddAttribute(75, "Items", (IList<ComBoboxType>)context.ZoneChannelList);
                                    row.AddAttribute(76, "Outlined", true);
                                    row.AddAttribute(77, "Style", "max-width:200px;min-width:100px;");
                                    row.AddAttribute(78, "Label", "");
                                    row.AddAttribute(79, "ItemText", (Func<ComBoboxType, string>)(r => r.Name));
                                    row.AddAttribute(80, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                                    row.AddAttribute(81, "OnChange", EventCallback.Factory.Create<int?>(this, () => SaveConfig()));
                                    row.AddAttribute(82, "Value", context.ZoneBandAChannel);
                                    row.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.ZoneBandAChannel = value));
                                    row.AddAttribute(84, "ValueExpression", (Expression<Func<int?>>)(() => context.ZoneBandAChannel));
                                    row.CloseComponent();
                                }
                                row.CloseElement();

                                row.OpenElement(85, "td");
                                // ZoneCh_Sum is the number of member channels that GetChannelList
                                // could find in ChannelList.
                                row.AddContent(86, context.ZoneCh_Sum);
                                row.CloseElement();

                                row.OpenElement(87, "td");
                                row.AddAttribute(88, "class", "text-center");
                                row.OpenComponent<MxIcon>(89);
                                row.AddAttribute(90, "Small", true);
                                row.AddAttribute(91, "Class", "mr-2");
                                row.AddAttribute(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
                                row.AddAttribute(93, "ChildContent", (RenderFragment)(editIcon => editIcon.AddContent(94, "iconfont mx-edit")));
                                row.CloseComponent();
                                // The delete icon is hidden for the zone with sheet index 0, so
                                // that zone cannot be deleted from its row.
                                if (context.ZoneSheetIndex > 0)
                                {
                                    row.OpenComponent<MxIcon>(95);
                                    row.AddAttribute(96, "Small", true);
                                    row.AddAttribute(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                                    row.AddAttribute(98, "ChildContent", (RenderFragment)(deleteIcon => deleteIcon.AddContent(99, "iconfont mx-delete")));
                                    row.CloseComponent();
                                }
                                row.CloseElement();

                                row.CloseElement();
                            }));
                            table.CloseComponent();
                        }
                        table.CloseElement();
                    }));
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // Drawer listing every channel with a checkbox; its Save button hands the checked set
            // to SetChannelValue.
            builder.OpenComponent<MxDrawer>(100);
            builder.AddAttribute(101, "Title", T("Area_ChannelList"));
            builder.AddAttribute(102, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddAttribute(103, "SaveProps", (Action<ModalButtonProps>)(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddAttribute(104, "Width", (StringNumber)500);
            builder.AddAttribute(105, "Value", showDrawer);
            builder.AddAttribute(106, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => showDrawer = value));
            builder.AddAttribute(107, "ChildContent", (RenderFragment)(drawer =>
            {
                // Virtualized over ArealList with a 30-pixel row estimate, so long channel lists
                // render only their visible rows.
                drawer.OpenComponent<Virtualize<AreaChannelType>>(108);
                drawer.AddAttribute(109, "Items", ArealList);
                drawer.AddAttribute(110, "ItemSize", 30f);
                drawer.AddAttribute(111, "ChildContent", (RenderFragment<AreaChannelType>)(context => channelItem =>
                {
                    channelItem.OpenElement(112, "ItemTemplate");
                    channelItem.OpenElement(113, "div");
                    channelItem.AddAttribute(114, "class", "m-vir-item");
                    channelItem.OpenComponent<MxSubheader>(115);
                    channelItem.AddAttribute(116, "Style", "overflow:visible");
                    channelItem.AddAttribute(117, "ChildContent", (RenderFragment)(subheader =>
                    {
                        subheader.OpenComponent<MxCheckbox<bool?>>(118);
                        // Each toggle updates Status through ValueChanged, and CheckChange
                        // enforces the 128-channel limit.
                        subheader.AddAttribute(119, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(context.Id)));
                        subheader.AddAttribute(120, "Value", context.Status);
                        subheader.AddAttribute(121, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => context.Status = value));
                        subheader.AddAttribute(122, "ValueExpression", (Expression<Func<bool?>>)(() => context.Status));
                        subheader.AddAttribute(123, "LabelContent", (RenderFragment)(label => label.AddContent(124, context.Name)));
                        subheader.CloseComponent();
                    }));
                    channelItem.CloseComponent();
                    channelItem.CloseElement();
                    channelItem.CloseElement();
                }));
                drawer.CloseComponent();
            }));
            builder.CloseComponent();

            // Persistent modal shown after a failed import. Save downloads the error rows and
            // Cancel just closes it.
            builder.OpenComponent<MxModal>(125);
            builder.AddAttribute(126, "Title", T("Error"));
            builder.AddAttribute(127, "Persistent", true);
            builder.AddAttribute(128, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddAttribute(129, "CancelText", T("Cancel"));
            builder.AddAttribute(130, "SaveText", T("Download"));
            builder.AddAttribute(131, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddAttribute(132, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(133, "Value", dialog);
            builder.AddAttribute(134, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(135, "ChildContent", (RenderFragment)(modal => modal.AddContent(136, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(137);
            // Keeps a reference to the progress dialog so export and import can show, update and
            // close it.
            builder.AddComponentReferenceCapture(138, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses the stored zone list as is. The `as` cast yields null when the entry is not a zone
        /// list, and then a single default zone with sheet index 0 and no channels is used instead.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Set before the first render so the table shows the spinner until the zones are
            // prepared.
            IsLoading = true;

            //第一步：从状态管理器中获取数据
            var obj = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ZoneList"] as List<ZentaRo.Model.Spec.NR40_Zone>;
            if (obj != null)
            {
                // List_Model and the table entry are now the same list object, so in-place edits
                // are visible through the table even before SaveConfig runs.
                List_Model = obj;
            }else
            {
                List_Model = new List<ZentaRo.Model.Spec.NR40_Zone>()
                {
                    new ZentaRo.Model.Spec.NR40_Zone
                    {
                        ZoneAlias = T("zone") + " 1",
                        ZoneIndex = "1",
                        ZoneBandAChannel = 0,
                        ZoneBandBChannel = 0,
                        ZoneChannel = new List<int>(),
                        ZoneSheetIndex = 0
                    },
                };
            }

            ChannelList = GetChannelData();

            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Only the first render starts zone preparation. It runs on the thread pool without being
        /// awaited, and GetZoneChannelItems re-renders through InvokeAsync when it is done.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if(firstRender) {
                Task.Run(()=>{
                    GetZoneChannelItems();
                });
            }
        }

        

        //滚动区域列表
        async ValueTask<ItemsProviderResult<ZentaRo.Model.Spec.NR40_Zone>> GetZoneItems(ItemsProviderRequest request)
        {
            // Items provider for the zone rows: it returns the requested slice plus the total
            // count. For example, StartIndex 20 and Count 10 over 35 zones yields zones 20 to 29
            // with total 35, and each zone in the slice gets its picker list rebuilt.
            if (List_Model == null)
            {
                return new ItemsProviderResult<ZentaRo.Model.Spec.NR40_Zone>(new List<ZentaRo.Model.Spec.NR40_Zone>(), 0);
            }

            var items = List_Model.Skip(request.StartIndex).Take(request.Count);

            foreach (var item in items)
            {
                GetChannelList(item);
            }

            return new ItemsProviderResult<ZentaRo.Model.Spec.NR40_Zone>(items, List_Model.Count);
        }
        
        /// <summary>
        /// Items provider for the drawer rows. It slices ArealList the same way and does no
        /// per-item work.
        /// </summary>
        async ValueTask<ItemsProviderResult<AreaChannelType>> GetItems(ItemsProviderRequest request)
        {
            if (ArealList == null)
            {
                return new ItemsProviderResult<AreaChannelType>(new List<AreaChannelType>(), 0);
            }
            var items = ArealList.Skip(request.StartIndex).Take(request.Count);

            return new ItemsProviderResult<AreaChannelType>(items, ArealList.Count);
        }

        /// <summary>
        /// Keeps at most one zone in edit mode. Clicking the row that is already being edited
        /// returns early, so its open inputs are not re-rendered from scratch.
        /// </summary>
        void DoubleClickRow(ZentaRo.Model.Spec.NR40_Zone item)
        {
            if (item != null && item.IsEdit == true)
            {
                return;
            }

            var previousItem = List_Model.FirstOrDefault(l =>l.IsEdit == true);
            if (previousItem != null)
            {
                previousItem.IsEdit = false;
            }

            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Rebuilds the drawer rows from ChannelList and marks as checked each channel whose
        /// RealChNum is in the zone's ZoneChannel. For example, ZoneChannel [3,1] over channels 1,
        /// 2 and 3 gives 1 checked, 2 unchecked and 3 checked, sorted by Id.
        /// </summary>
        async Task EditItem(ZentaRo.Model.Spec.NR40_Zone item)
        {
            ArealList = new List<AreaChannelType>();
            // currentItem is set before the null check, so saving from an empty drawer still
            // targets the right zone.
            currentItem = item;
            //该区域下的信道列表，从信道列表获取数据，做默认值排序
            if (ChannelList == null)
            {
                showDrawer = true;
                return;
            }

            foreach (var chItem in ChannelList)
            {

                if (item.ZoneChannel != null && item.ZoneChannel.Any(l => l.Equals(chItem.RealChNum)))
                {
                    ArealList.Add(new AreaChannelType { Id = chItem.RealChNum, Name = chItem.ChName, Status = true });
                }
                else
                {
                    ArealList.Add(new AreaChannelType { Id = chItem.RealChNum, Name = chItem.ChName, Status = false });
                }
            }


            ArealList = ArealList.OrderBy(l => l.Id).ToList();

            showDrawer = true;
        }

        /// <summary>
        /// Returns the shared channel list object itself, or a new empty list when the table entry
        /// is not a channel list, so callers always get a non-null list.
        /// </summary>
        private List<ZentaRo.Model.Spec.NR40_Channel> GetChannelData()
        {
            var obj = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ChannelList"] as List<ZentaRo.Model.Spec.NR40_Channel>;
            List < ZentaRo.Model.Spec.NR40_Channel > data = new List<ZentaRo.Model.Spec.NR40_Channel>();
            if (obj != null)
            {
                return obj;
            }

            return data;
        }


        /// <summary>
        /// Numbers ZoneIndex from "1" in list order and rebuilds each zone's picker list. It then
        /// clears IsLoading and re-renders through InvokeAsync, because it may run off the
        /// renderer's thread. It is async void, so callers continue without waiting; on an
        /// exception only IsLoading is reset.
        /// </summary>
        public async void GetZoneChannelItems()
        {
            try
            {
                int index = 1;
                foreach (var item in List_Model)
                {
                    item.ZoneIndex = index.ToString();
                    index++;
                    await GetChannelList(item);
                }

                IsLoading = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {
                IsLoading = false;
            }
        }
        /// <summary>
        /// Builds picker entries in ZoneChannel order and skips numbers that are not in
        /// ChannelList. For example, ZoneChannel [4,9,2] with channels 2 and 4 present gives [CH4,
        /// CH2] and ZoneCh_Sum 2. It contains no await, so it finishes before returning.
        /// </summary>
        public async Task GetChannelList(NR40_Zone item)
        {
            var channelList = new List<ComBoboxType>();

            // When no member number matches any channel, the zone gets an empty list and a count
            // of 0.
            if (item.ZoneChannel != null && item.ZoneChannel.Any() && ChannelList.Any(x => item.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
            {
                foreach (var zoneCh in item.ZoneChannel)
                {
                    var chItem = ChannelList.FirstOrDefault(l => l.RealChNum.Equals(zoneCh));

                    if(chItem != null)
                    {
                        channelList.Add(new ComBoboxType { Name = chItem.ChName, Id = chItem.RealChNum });
                    }
                }
            }

            item.ZoneChannelList = channelList;
            item.ZoneCh_Sum = channelList.Count;
        }

        /// <summary>
        /// Refuses to remove the last remaining zone. After a removal it renumbers ZoneSheetIndex
        /// from 0 and ZoneIndex from "1"; for example, sheets 0, 1 and 2 with 1 removed become 0
        /// and 1, shown as "1" and "2".
        /// </summary>
        private async Task DeleteItem(ZentaRo.Model.Spec.NR40_Zone item)
        {
            if(List_Model.Count == 1)
            {
                ShowMsgInfo(T("KeepLastZone"), AlertTypes.Error);
                return;
            }
            List_Model.Remove(item);

            for (var i=0; i<List_Model.Count; i++)
            {
                //跟新序号
                List_Model[i].ZoneSheetIndex = i;
                List_Model[i].ZoneIndex = (i+1).ToString();
            }
            SaveConfig();

            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Takes page _page of 50 zones (page 2 is zones 50 to 99) into PageList, then rebuilds
        /// BandChannelValList to match it.
        /// </summary>
        void PageChanged()
        {
            PageList = List_Model.Skip((_page -1)* PageListLen).Take(PageListLen).ToList();

            SetZoneABChannelList();
        }

        /// <summary>
        /// Makes sure at least one zone exists. The default set here has only an alias and band
        /// channels of 0, and then the channel list is reloaded.
        /// </summary>
        private void DataSheetInit()
        {
            if (List_Model == null || !List_Model.Any())
            {
                List_Model = new List<ZentaRo.Model.Spec.NR40_Zone>()
                {
                    new ZentaRo.Model.Spec.NR40_Zone
                    {
                        ZoneAlias = T("zone") + " 1",
                        ZoneBandAChannel = 0,
                        ZoneBandBChannel = 0
                    },
                };
            }

            ChannelList = GetChannelData();
        }

        //为区域设置信道A、B
        private void SetZoneABChannelList()
        {
            // Each page zone gets a list holding one "none" entry with Id 0. When the zone has at
            // least one member in ChannelList, that list is replaced by the member channels alone,
            // in ChannelList order.
            BandChannelValList.Clear();

            foreach (var model in PageList)
            {
                var channelList = new List<ComBoboxType>(){
                    new ComBoboxType { Name = T("none"), Id = 0 },
                };
                if (model.ZoneChannel != null && model.ZoneChannel.Any() && ChannelList.Any(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
                {
                    channelList = ChannelList.FindAll(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum)))
                    .Select(l => new ComBoboxType { Name = l.ChName, Id = l.RealChNum }).ToList();
                }

                BandChannelValList.Add(channelList);
            }
        }

        /// <summary>
        /// Saves the drawer. Without a current zone it reports failure and stops. Otherwise it
        /// replaces ZoneChannel with the ids of the checked rows in ascending Id order, turning a
        /// null Id into 0, then rebuilds the picker list and saves. An error during the update is
        /// logged and the save still runs.
        /// </summary>
        private async Task SetChannelValue()
        {
            if (currentItem == null)
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                await InvokeAsync(StateHasChanged);
                return ;
            }
            try
            {
                int index = List_Model.FindIndex(l => l.ZoneSheetIndex == currentItem.ZoneSheetIndex);
                var selArealList = ArealList.Where(x => x.Status == true).ToList();

                if (currentItem.ZoneChannel != null)
                {
                    currentItem.ZoneChannel.Clear();
                }

                var channelList = new List<ComBoboxType>(){
                    new ComBoboxType { Name = T("none"), Id = 0 },
                };

                currentItem.ZoneChannel = selArealList?.Select(l => l.Id ?? 0).ToList() ?? new List<int>();

                if (selArealList.Any())
                {
                    channelList = selArealList.Select(l => new ComBoboxType { Name = l.Name, Id = l.Id }).ToList();
                }

                // GetChannelList then overwrites this count with the number of checked channels it
                // finds in ChannelList.
                currentItem.ZoneCh_Sum = currentItem.ZoneChannel.Count;

                GetChannelList(currentItem);
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.StackTrace ?? "");
            }
            
            bool res = SaveConfig();
            if (res)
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
        /// When more than 128 rows are checked, the row just toggled is unchecked again. For
        /// example, checking a 129th channel makes the count 129, so that row reverts and the
        /// checked count stays at 128.
        /// </summary>
        private async Task CheckChange( int? id)
        {
            if (ArealList.Count(x => x.Status == true) > 128)
            {
                var currentModel = ArealList.FirstOrDefault(x => x.Id == id);
                if (currentModel != null)
                {
                    currentModel.Status = false;
                }
                await ShowMsgInfo(T("ChannelCountIsLessThan128"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Removes and re-adds the entry so the table holds the current List_Model object even
        /// after an import has swapped in a new list. Any exception is logged and reported as
        /// false.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_ZoneList");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_ZoneList", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Every message shows as a snackbar for 5000 milliseconds.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// 增加区域
        /// </summary>
        void OnAdd()
        {
            // Allows at most two zones. The name counter can only reach 2: when "zone 1" exists,
            // the new alias is "zone 2", and otherwise it is "zone 1".
            try
            {
                if(List_Model.Count >= 2)
                {
                    ShowMsgInfo(T("AddOutOfRangeZoneTwo"), AlertTypes.Error);
                    return;
                }
                //检查是否名称重复,重命名
                string zoneName = T("zone");

                int index = 1;
                while (index < 2 && List_Model.Any(l => l.ZoneAlias.Equals($"{zoneName} {index}")))
                {
                    index++;
                }

                var channelList = new List<ComBoboxType>();
                var item = new ZentaRo.Model.Spec.NR40_Zone
                {
                    ZoneAlias = $"{zoneName} {index}",
                    ZoneBandAChannel = 0,
                    ZoneBandBChannel = 0,
                    ZoneChannel = new List<int>(),
                    // The first zone of an empty list gets index 0.
                    ZoneSheetIndex = (List_Model.Max(l => (int?)l.ZoneSheetIndex) ?? -1) + 1,
                };

                // ZoneIndex is one more than the sheet index. For example, an existing maximum
                // sheet index of 0 gives sheet index 1 and ZoneIndex "2".
                item.ZoneIndex = (item.ZoneSheetIndex + 1).ToString();

                // New zones start with the second channel (when there is one) and then the first,
                // so the picker lists ChannelList[1] before ChannelList[0]. With a single channel,
                // only that channel is added.
                if (ChannelList != null && ChannelList.Any())
                {
                    if (ChannelList.Count >= 2)
                    {
                        var ch2Item = ChannelList[1];
                        item.ZoneChannel.Add(ch2Item.RealChNum.Value);
                        channelList.Add(new ComBoboxType { Name = ch2Item.ChName, Id = ch2Item.RealChNum });
                    }

                    var ch1Itme = ChannelList[0];
                    item.ZoneChannel.Add(ch1Itme.RealChNum.Value);
                    channelList.Add(new ComBoboxType { Name = ch1Itme.ChName, Id = ch1Itme.RealChNum });

                }
                item.ZoneCh_Sum = item.ZoneChannel.Count;
                item.ZoneChannelList = channelList;


                List_Model.Add(item);
                SaveConfig();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Ceiling division: 120 zones gives 120/50 = 2 with remainder 20, so 3 pages. An empty or
        /// null list gives 0 pages.
        /// </summary>
        private void GetPageLen()
        {
            int len = List_Model?.Count ?? 0;
            pageLength = len / PageListLen;
            if (len % PageListLen > 0)
            {
                pageLength++;
            }
        }

        /// <summary>
        /// An empty alias is left as it is and not saved. Any other alias is cut by
        /// CommUtil.SubstringByBytes to a 16-byte limit before the list is saved.
        /// </summary>
        public void ValidateAlias(ZentaRo.Model.Spec.NR40_Zone item)
        {
            if (string.IsNullOrEmpty(item.ZoneAlias))
            {
                return;
            }

            item.ZoneAlias = CommUtil.SubstringByBytes(item.ZoneAlias, 16);

            SaveConfig();
        }

        /// <summary>
        /// Asks for a target file under a timestamped default name; cancelling stops here.
        /// Otherwise it runs ExportData on the thread pool behind the progress dialog. Success and
        /// failure both close the dialog, and failures are logged and reported in a snackbar.
        /// </summary>
        public async void OnExport()
        {
            try
            {
                string defaultFileName = $"Zone_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                // 1. 获取用户选择的文件路径
                string selectedFile = await FileService.SaveCsvFile(defaultFileName);

                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                // 2. 显示进度条
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                // Progress is reset after showing the dialog, because ExportData only ever raises
                // the value.
                progressDlg.CurrentProgress = 0;

                // 3. 启动后台任务
                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);
                });

                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);

                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }


        /// <summary>
        /// First refreshes each zone's ZoneIndex and its text columns (band A name, member names),
        /// then prepares localized headers with the Error column hidden. It then writes a header
        /// and one record per zone through ZoneMap, updating the progress as it goes.
        /// </summary>
        private async Task ExportData(string selectedFile)
        {
            for (int i = 0; i < List_Model.Count; i++)
            {
                var model = List_Model[i];
                model.ZoneIndex = (i + 1).ToString();

                if (ChannelList != null && ChannelList.Any())
                {
                    // The band A name is the name of the channel whose RealChNum equals
                    // ZoneBandAChannel, and empty when there is none. For example, 3 maps to the
                    // channel numbered 3.
                    model.ZoneBandAChannelName = (model.ZoneBandAChannel.HasValue && ChannelList.Any(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandAChannel))) 
                        ? ChannelList.Find(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandAChannel)).ChName : "";

                    // Member names are joined with "|" in ChannelList order. When no member
                    // matches a channel, the zone keeps whatever ZoneChannelMember text it already
                    // had.
                    if (model.ZoneChannel != null && model.ZoneChannel.Any() && ChannelList.Any(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
                    {
                        var chName = ChannelList.Where(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum)));
                        model.ZoneChannelMember = string.Join("|", chName.Select(l => l.ChName)) ;

                    }
                }
            }

            //1. 多语言处理，CSV表头
            ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.ForEach(l => l.ExportName = T(l.Name));
            if (ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
            {
                ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = false; //不是导入，不支持导出错误列
            }

            // Overwrites the file and writes it with CommUtil's GB2312 encoding, the same encoding
            // ImportData reads with.
            using var fileStream = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding());
            // The final false is CsvHelper's leaveOpen flag, so disposing the writer also disposes
            // the stream writer.
            using var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);

            // 表头
            csv.Context.RegisterClassMap<ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap>();
            // The header comes from the ZoneMap registered just above, so the column names are the
            // translated ExportName values.
            csv.WriteHeader<ZentaRo.Model.Spec.NR40_Zone>();
            await csv.NextRecordAsync();

            // 数据行（带进度更新
            int processedRecords = 0;
            int total = List_Model.Count;

            foreach (var record in List_Model)
            {
                csv.WriteRecord(record);
                await csv.NextRecordAsync();

                // 更新进度
                processedRecords++;

                // Integer percentage. With 3 zones the steps are 33, 66 and 100. The check means
                // the bar never moves backward, and total is non-zero whenever this loop runs.
                int progress = processedRecords * 100 / total;
                if (progressDlg.CurrentProgress < progress)
                {
                    progressDlg.SetProgress(progress);
                }
            }
        }

        /// <summary>
        /// Picks a CSV file and runs ImportData on the thread pool behind the progress dialog.
        /// ImportData also closes the dialog itself on its own result paths, and any exception is
        /// logged and shown with its message.
        /// </summary>
        public async void OnImport()
        {
            try
            {
                string file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }

                // 2. 显示进度条
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                // 3. 启动后台任务
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });

                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                 await ShowMsgInfo(T("导入失败") + ":" + ex.Message, AlertTypes.Error);
            }
            
        }

        /// <summary>
        /// Uses the same header preparation as export, with the Error column hidden. If reading the
        /// file fails, it closes the progress dialog, shows the translated exception message and
        /// returns with List_Model unchanged.
        /// </summary>
        private async Task ImportData(string file)
        {

            // 1. 多语言处理，CSV表头
            ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.ForEach(l => l.ExportName = T(l.Name));
            if (ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
                {
                ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = false;
            }

            //Step1 读取csv表格
            ImportZoneList = new List<ZentaRo.Model.Spec.NR40_Zone>();
            try
            {
                var csvhelp = new CSVHelper();
                ImportZoneList = csvhelp.GetCsvFileData<ZentaRo.Model.Spec.NR40_Zone, ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap>(file, ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel, 2, CommUtil.GetGB2312Encoding());
            }
            catch (Exception add)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(add.Message), AlertTypes.Error);
                return;
            }

            var newList = new List<NR40_Zone>();

            // Only the first two rows are used; they get ZoneSheetIndex 1 and 2, and the loop
            // stops at the third row.
            var step = 1;
            var state = true;
            var totalRows = ImportZoneList.Count;
            foreach (var item in ImportZoneList)
            {
                if(step > 2)
                {
                    break;
                }
                item.ZoneSheetIndex = step;
                step++;

                bool channelflag = true;
                //进度
                long progress = step * 100 / totalRows;

                if (progressDlg.CurrentProgress < progress) {
                    progressDlg.SetProgress(progress);
                }

                // A row with an alias but blank member, band A and band B columns fails this test.
                // It is neither kept nor marked as an error, so it is dropped from the result.
                if (string.IsNullOrEmpty(item.ZoneAlias)
                    || !string.IsNullOrWhiteSpace(item.ZoneChannelMember)
                    || !string.IsNullOrWhiteSpace(item.ZoneBandAChannelName)
                    || !string.IsNullOrWhiteSpace(item.ZoneBandBChannelName))
                {
                    
                    //判断信道列表是否为空
                    if (string.IsNullOrWhiteSpace(item.ZoneChannelMember))
                    {
                           
                        // Band channels named without any member list count as an error, and the
                        // row is skipped.
                        if (!string.IsNullOrWhiteSpace(item.ZoneBandAChannelName) || !string.IsNullOrWhiteSpace(item.ZoneBandBChannelName))
                        {
                            //A B有信道
                            item.ErrorMessage = ";" + T("Zone_ChannelList_Error");
                            state = false;
                            continue;
                        }
                        
                    }

                    // Member names are split on "|". A row fails when neither band name is among
                    // them, or when band A alone is missing; band B missing alone is accepted.
                    var channelList = item.ZoneChannelMember.Split("|").ToList();
                    //A B信道在信道成员列表行
                    if (!channelList.Any(l => l.Equals(item.ZoneBandAChannelName)) && !channelList.Any(l => l.Equals(item.ZoneBandBChannelName)))
                    {
                        item.ErrorMessage = ";" + T("Zone_ChannelList_Error");
                        channelflag = false;
                    } 
                    else if (!channelList.Any(l => l.Equals(item.ZoneBandAChannelName)))
                    {
                        item.ErrorMessage = ";" + T("Zone_ChannelAList_Error");
                        channelflag = false;
                    }

                    //使用的信道不在信道列表
                    if (channelList.Any(l => ChannelList.Any(x => x.ChName.Equals(l)) == false))
                    {
                        var errorList = channelList.FindAll(l => !ChannelList.Any(x => x.ChName.Equals(l)));

                        item.ErrorMessage += ";" + T("Zone_ChannelListNotContain_Error") + string.Join("|", errorList);
                        channelflag = false;
                    }

                    if (!channelflag)
                    {
                        // Each message part starts with ";", so dropping the first character turns
                        // ";A;B" into "A;B".
                        item.ErrorMessage = item.ErrorMessage.Substring(1);
                        state = false;
                        continue;
                    }

                    // Aliases are limited to 16 bytes, the same rule that ValidateAlias applies to
                    // typed aliases.
                    item.ZoneAlias = CommUtil.SubstringByBytes(item.ZoneAlias, 16);

                    // The count follows the cell's names as written, while ZoneChannel keeps at
                    // most 128 channel numbers in ChannelList order for the channels whose names
                    // appear in the cell.
                    item.ZoneCh_Sum = channelList.Count;
                    var zoneChannel = ChannelList.Where(l => channelList.Any(x => x.Equals(l.ChName))).Select(l => l.RealChNum ?? 0).Take(128).ToList();
                    item.ZoneChannel = zoneChannel ?? new List<int>();
                    // Band A becomes the number of the first channel with that name, and band B is
                    // given the same number instead of its own column.
                    item.ZoneBandAChannel = ChannelList.Find(l => l.ChName.Equals(item.ZoneBandAChannelName)).RealChNum;
                    item.ZoneBandBChannel = item.ZoneBandAChannel;

                    newList.Add(item);
                    
                }                   
            }

            // All or nothing: the zones are replaced only when every row passed. Otherwise the
            // current zones stay as they are and the modal opens so the failing rows can be
            // downloaded.
            if (state)
            {
                progressDlg.SetProgress(100);
                List_Model = newList;
                SaveConfig();
                // Renumbers ZoneIndex and rebuilds the picker lists for the new zones. It is not
                // awaited, so the code below runs straight away.
                GetZoneChannelItems();

                progressDlg.Close();
                await InvokeAsync(StateHasChanged);

                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                progressDlg.Close();
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }

        }

        /// <summary>
        /// Writes every parsed import row, including rows that passed, with the Error column turned
        /// on, then closes the modal. Cancelling the file choice leaves the modal open.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                // 1. 多语言处理，CSV表头
                ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.ForEach(l => l.ExportName = T(l.Name));
                if (ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
                {
                    // The Error column setting lives on the shared ZoneModel list, so it stays as
                    // the last export, import or download left it.
                    ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = true; //导入，支持导出错误列
                }

                string defaultFileName = $"Zone_Error_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                // 1. 获取用户选择的文件路径
                string selectedFile = await FileService.SaveCsvFile(defaultFileName);

                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                using (var streamWriter = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                {
                    var csv = new CsvWriter(streamWriter, CultureInfo.InvariantCulture, false);
                    csv.Context.RegisterClassMap<ZentaRo.Model.Spec.NR40.CSVMap.Zone.ZoneMap>();
                    // CsvHelper's WriteRecords writes the header row before the records, as
                    // ZoneMap defines it.
                    csv.WriteRecords(ImportZoneList);

                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
                
            }
            catch (Exception ex)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Closes the modal without downloading. ImportZoneList is kept until the next import
        /// replaces it.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }
    }
}
