/*
 * Blazor page that edits the zone list kept in H1Cps.H1_Table under "H1_ZoneList", using the
 * channels stored under "H1_ChannelList" as the pool each zone takes its members from. Both
 * entries are read on init. After the first render a background task fills in each zone's member
 * list, channel count and band A/B choices. Alias and band edits, adds, deletes, drawer saves and
 * successful imports write List_Model back to the table through SaveConfig. Clicking a row turns
 * on its inline editors, and the edit icon opens a drawer of checkboxes whose saved state becomes
 * that zone's channel list, limited to 64. Export and import use GB2312 CSV files with the ZoneMap
 * column map; an import either replaces the whole list or, if any row fails, leaves it unchanged
 * and offers the rows with their error text for download.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Validation;
using CpsHelper.Spec;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.CSVMap.Zone;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Text;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace ZentaRo.Pages.H1.Zone
{
    /// <summary>
    /// The UI is built by hand in BuildRenderTree instead of markup, so each sequence number there
    /// must stay a fixed literal for its position; Blazor's diffing matches frames by these
    /// numbers.
    /// </summary>
    [Route("/H1/Zone")]
    public class Zone : Mxl.Web.Global.ProComponentBase
    {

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

        private int currentRow { get; set; } = -1;

        /// <summary>
        /// Paging state used by PageChanged and GetPageLen: _page is 1-based, PageListLen is the
        /// number of rows per page and pageLength holds the page count.
        /// </summary>
        private int _page { get; set; } = 1;
        private int PageListLen = 50;
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// Bound two-way to the channel drawer; EditItem sets it to open the drawer.
        /// </summary>
        bool showDrawer { set; get; }
        /// <summary> 获取当前主题 </summary>
        string Theme
        {
            get
            {
                // Yields "dark" when IsDarkMode is set and "default" otherwise.
                if (!IsDarkMode)
                {
                    return "default";
                }
                return "dark";
            }
        }


        bool IsDarkMode { get; set; }


        /// <summary>
        /// Zone whose channels are shown in the drawer; EditItem sets it and SetChannelValue writes
        /// the checked channels back into it.
        /// </summary>
        private H1_Zone currentItem { get; set; }

        public List<H1_Zone> PageList { get; set; }

        public bool dialog { get; set; }

        /// <summary>
        /// One option list per PageList entry, in the same order, rebuilt by SetZoneABChannelList.
        /// </summary>
        public List<List<ComBoboxType>> BandChannelValList { get; set; } = new();

        /// <summary>
        /// Filled by the component reference capture at the end of BuildRenderTree, so it stays
        /// null until the first render; export and import report progress through it.
        /// </summary>
        private ProgressDlg? progressDlg { get; set; }

        /// <summary>
        /// Channel pool derived by GetChannelData; every lookup against it matches zone members by
        /// RealChNum, and import matches by ChName.
        /// </summary>
        private List<H1_Channel> ChannelList = new List<H1_Channel>();

        private BlazorDatasheet.Core.Data.Sheet Sheet;

        BlazorDatasheet.Core.Validation.SourceValidator ddlSource = new BlazorDatasheet.Core.Validation.SourceValidator(new List<string>() { "1.2300", "3.2363", "1", "10", "20" }, false);

        /// <summary>
        /// Although declared as a parameter, OnInitializedAsync overwrites it from the shared
        /// table, and SaveConfig stores this same list object back there.
        /// </summary>
        [Parameter]
        public List<H1_Zone> List_Model { get; set; }

        /// <summary>
        /// Rows parsed by the last import, including their ErrorMessage values; OnDownErrorList
        /// writes them out when the import failed.
        /// </summary>
        public List<H1_Zone> ImportZoneList { get; set; }

        /// <summary>
        /// Checkbox rows for the drawer, one per channel, rebuilt by EditItem each time the drawer
        /// is opened.
        /// </summary>
        public List<AreaChannelType> ArealList { get; set; }

        /// <summary>
        /// While true, the table body shows a loading row instead of the zone rows; set in
        /// OnInitializedAsync and cleared by GetZoneChannelItems.
        /// </summary>
        private bool IsLoading { get; set; }

        #region 布局

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The card holds the three action buttons and the zone table; the drawer, error modal
            // and progress dialog follow as siblings.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenComponent<MxButton>(4);
                    titleBuilder.AddAttribute(5, "Style", "margin-top:10px");
                    titleBuilder.AddAttribute(6, "Color", "primary");
                    // Add, export and import buttons each call their handler directly; none of
                    // these handlers takes the mouse event arguments.
                    titleBuilder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    titleBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(9, T("Add"))));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(11);
                    titleBuilder.AddAttribute(12, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddAttribute(13, "Color", "primary");
                    titleBuilder.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                    titleBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(16, T("导出"))));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(18);
                    titleBuilder.AddAttribute(19, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddAttribute(20, "Color", "primary");
                    titleBuilder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                    titleBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(23, T("导入"))));
                    titleBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();

                cardBuilder.OpenComponent<MxCardText>(25);
                cardBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // Six columns: index, alias, band A channel, band B channel, channel count and
                    // operations.
                    textBuilder.OpenComponent<MsTable>(27);
                    textBuilder.AddAttribute(28, "FixedHeader", true);
                    textBuilder.AddAttribute(29, "Class", "cpstable1");
                    textBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(tableBuilder =>
                    {
                        tableBuilder.OpenElement(31, "thead");
                        tableBuilder.OpenElement(32, "tr");

                        tableBuilder.OpenElement(33, "th");
                        tableBuilder.AddAttribute(34, "style", "width: 80px;min-width: 60px;left: 0px;");
                        tableBuilder.AddContent(35, T("Index"));
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(37, "th");
                        tableBuilder.AddAttribute(38, "class", "text-left");
                        tableBuilder.AddContent(39, T("AreaSheetName"));
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(41, "th");
                        tableBuilder.AddAttribute(42, "class", "text-left");
                        tableBuilder.AddContent(43, T("Area_BandAChannel"));
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(45, "th");
                        tableBuilder.AddAttribute(46, "class", "text-left");
                        tableBuilder.AddContent(47, T("Area_BandBChannel"));
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(49, "th");
                        tableBuilder.AddAttribute(50, "class", "text-left");
                        tableBuilder.AddContent(51, T("Area_ChannelCount"));
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(53, "th");
                        tableBuilder.AddAttribute(54, "class", "text-center");
                        tableBuilder.AddAttribute(55, "style", "width: 100px;min-width: 100px;right: 0px;");
                        tableBuilder.AddContent(56, T("Operation"));
                        tableBuilder.CloseElement();

                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(58, "tbody");
                        if (IsLoading)
                        {
                            // The colspan of 6 lets the loading cell span all six header columns.
                            tableBuilder.AddMarkupContent(59, "<tr><td colspan=\"6\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                        }
                        else
                        {
                            // Virtualize receives the whole in-memory List_Model as Items; the
                            // fixed ItemSize and overscan only decide how many rows are rendered
                            // around the visible area.
                            tableBuilder.OpenComponent<Virtualize<H1_Zone>>(60);
                            tableBuilder.AddAttribute(61, "Items", List_Model);
                            tableBuilder.AddAttribute(62, "ItemSize", 10f);
                            tableBuilder.AddAttribute(63, "OverscanCount", 10);
                            tableBuilder.AddAttribute(64, "SpacerElement", "tr");
                            tableBuilder.AddAttribute(65, "ChildContent", (RenderFragment<H1_Zone>)(context => rowBuilder =>
                            {
                                rowBuilder.OpenElement(66, "tr");
                                // ZoneSheetIndex provides both the DOM id and the diff key, so two
                                // zones with the same sheet index would clash here.
                                rowBuilder.AddAttribute(67, "id", "row-" + context.ZoneSheetIndex.ToString());
                                // Any click on the row calls DoubleClickRow, which puts this row
                                // into edit mode.
                                rowBuilder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
                                rowBuilder.SetKey(context.ZoneSheetIndex);

                                rowBuilder.OpenElement(69, "td");
                                rowBuilder.AddAttribute(70, "style", "left: 0px;max-width:50px");
                                rowBuilder.AddContent(71, context.ZoneIndex);
                                rowBuilder.CloseElement();

                                rowBuilder.OpenElement(73, "td");
                                // Read mode shows the alias as text; edit mode shows an input
                                // bound to ZoneAlias.
                                if (!context.IsEdit)
                                {
                                    rowBuilder.AddContent(74, context.ZoneAlias);
                                }
                                else
                                {
                                    rowBuilder.OpenComponent<MxInput<string>>(75);
                                    // Each input event runs ValidateAlias, which cuts the alias to
                                    // 16 GB2312 bytes and saves the list.
                                    rowBuilder.AddAttribute(76, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                                    rowBuilder.AddAttribute(77, "Label", "");
                                    rowBuilder.AddAttribute(78, "Type", "string");
                                    rowBuilder.AddAttribute(79, "Dense", true);
                                    rowBuilder.AddAttribute(80, "SingleLine", true);
                                    rowBuilder.AddAttribute(81, "Outlined", true);
                                    rowBuilder.AddAttribute(82, "Value", context.ZoneAlias);
                                    rowBuilder.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { context.ZoneAlias = value; }));
                                    rowBuilder.AddAttribute(84, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => context.ZoneAlias));
                                    rowBuilder.CloseComponent();
                                }
                                rowBuilder.CloseElement();

                                rowBuilder.OpenElement(86, "td");
                                if (!context.IsEdit)
                                {
                                    // In read mode the band A name is refreshed during render from
                                    // the zone's own option list; if the channel id is not among
                                    // the options, the name stored earlier is shown unchanged.
                                    if (context.ZoneChannelList != null && context.ZoneBandAChannel.HasValue && context.ZoneChannelList.Any(l => l.Id.Equals(context.ZoneBandAChannel)))
                                    {
                                        context.ZoneBandAChannelName = context.ZoneChannelList.First(l => l.Id.Equals(context.ZoneBandAChannel)).Name;
                                    }
                                    rowBuilder.AddContent(87, context.ZoneBandAChannelName);
                                }
                                else
                                {
                                    rowBuilder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(88);
                                    rowBuilder.AddAttribute(89, "Items", context.ZoneChannelList);
                                    rowBuilder.AddAttribute(90, "Outlined", true);
                                    rowBuilder.AddAttribute(91, "Style", "max-width:200px;min-width:100px;");
                                    rowBuilder.AddAttribute(92, "Label", "");
                                    rowBuilder.AddAttribute(93, "ItemText", (Func<ComBoboxType, string>)(r => r.Name));
                                    rowBuilder.AddAttribute(94, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                                    // Choosing a band channel saves the whole list at once; the
                                    // value itself is written into the zone by ValueChanged.
                                    rowBuilder.AddAttribute(95, "OnChange", EventCallback.Factory.Create<int?>(this, () => { SaveConfig(); }));
                                    rowBuilder.AddAttribute(96, "Value", context.ZoneBandAChannel);
                                    rowBuilder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { context.ZoneBandAChannel = value; }));
                                    rowBuilder.AddAttribute(98, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => context.ZoneBandAChannel));
                                    rowBuilder.CloseComponent();
                                }
                                rowBuilder.CloseElement();

                                rowBuilder.OpenElement(100, "td");
                                if (!context.IsEdit)
                                {
                                    // Same lookup as band A, applied to band B.
                                    if (context.ZoneChannelList != null && context.ZoneBandBChannel.HasValue && context.ZoneChannelList.Any(l => l.Id.Equals(context.ZoneBandBChannel)))
                                    {
                                        context.ZoneBandBChannelName = context.ZoneChannelList.First(l => l.Id.Equals(context.ZoneBandBChannel)).Name;
                                    }
                                    rowBuilder.AddContent(101, context.ZoneBandBChannelName);
                                }
                                else
                                {
                                    rowBuilder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(102);
                                    rowBuilder.AddAttribute(103, "Items", context.ZoneChannelList);
                                    rowBuilder.AddAttribute(104, "Outlined", true);
                                    rowBuilder.AddAttribute(105, "Style", "max-width:200px;min-width:100px;");
                                    rowBuilder.AddAttribute(106, "Label", "");
                                    rowBuilder.AddAttribute(107, "ItemText", (Func<ComBoboxType, string>)(r => r.Name));
                                    rowBuilder.AddAttribute(108, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                                    rowBuilder.AddAttribute(109, "OnChange", EventCallback.Factory.Create<int?>(this, () => { SaveConfig(); }));
                                    rowBuilder.AddAttribute(110, "Value", context.ZoneBandBChannel);
                                    rowBuilder.AddAttribute(111, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { context.ZoneBandBChannel = value; }));
                                    rowBuilder.AddAttribute(112, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => context.ZoneBandBChannel));
                                    rowBuilder.CloseComponent();
                                }
                                rowBuilder.CloseElement();

                                rowBuilder.OpenElement(114, "td");
                                // ZoneCh_Sum is the number of matched member channels, set by
                                // GetChannelList or SetChannelValue.
                                rowBuilder.AddContent(115, context.ZoneCh_Sum);
                                rowBuilder.CloseElement();

                                rowBuilder.OpenElement(117, "td");
                                rowBuilder.AddAttribute(118, "class", "text-center");
                                rowBuilder.OpenComponent<MxIcon>(119);
                                rowBuilder.AddAttribute(120, "Small", true);
                                rowBuilder.AddAttribute(121, "Class", "mr-2");
                                // The edit icon opens the channel drawer for this zone through
                                // EditItem.
                                rowBuilder.AddAttribute(122, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
                                rowBuilder.AddAttribute(123, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(124, "iconfont mx-edit")));
                                rowBuilder.CloseComponent();
                                // The delete icon is left out for sheet index 0, so the zone at
                                // that index can't be removed from this table.
                                if (context.ZoneSheetIndex > 0)
                                {
                                    rowBuilder.OpenComponent<MxIcon>(125);
                                    rowBuilder.AddAttribute(126, "Small", true);
                                    rowBuilder.AddAttribute(127, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                                    rowBuilder.AddAttribute(128, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(129, "iconfont mx-delete")));
                                    rowBuilder.CloseComponent();
                                }
                                rowBuilder.CloseElement();

                                rowBuilder.CloseElement();
                            }));
                            tableBuilder.CloseComponent();
                        }
                        tableBuilder.CloseElement();
                    }));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Channel picker drawer: saving runs SetChannelValue for currentItem, and the drawer's
            // visibility is bound to showDrawer.
            builder.OpenComponent<MxDrawer>(131);
            builder.AddAttribute(132, "Title", T("Area_ChannelList"));
            builder.AddAttribute(133, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddAttribute(134, "SaveProps", (Action<ModalButtonProps>)(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddAttribute(135, "Width", (StringNumber)500);
            builder.AddAttribute(136, "Value", showDrawer);
            builder.AddAttribute(137, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { showDrawer = value; }));
            builder.AddAttribute(138, "ChildContent", (RenderFragment)(drawerBuilder =>
            {
                drawerBuilder.OpenElement(139, "div");
                drawerBuilder.AddAttribute(140, "style", "height:100%;overflow-y:auto;");
                drawerBuilder.OpenComponent<Virtualize<AreaChannelType>>(141);
                // Like the table, the drawer virtualizes over the complete ArealList with a fixed
                // row height of 48.
                drawerBuilder.AddAttribute(142, "Items", ArealList);
                drawerBuilder.AddAttribute(143, "ItemSize", 48f);
                drawerBuilder.AddAttribute(144, "ChildContent", (RenderFragment<AreaChannelType>)(context => itemBuilder =>
                {
                    itemBuilder.OpenElement(145, "ItemTemplate");
                    itemBuilder.OpenElement(146, "div");
                    itemBuilder.AddAttribute(147, "class", "m-vir-item");
                    itemBuilder.OpenComponent<MxSubheader>(148);
                    itemBuilder.AddAttribute(149, "Style", "overflow:visible");
                    itemBuilder.AddAttribute(150, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        headerBuilder.OpenComponent<MxCheckbox<bool?>>(151);
                        // Each checkbox change runs CheckChange, which undoes the change if it
                        // makes more than 64 channels checked.
                        headerBuilder.AddAttribute(152, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(context.Id)));
                        headerBuilder.AddAttribute(153, "Value", context.Status);
                        headerBuilder.AddAttribute(154, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => { context.Status = value; }));
                        headerBuilder.AddAttribute(155, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool?>>)(() => context.Status));
                        headerBuilder.AddAttribute(156, "LabelContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(157, context.Name)));
                        headerBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                drawerBuilder.CloseComponent();
                drawerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // Persistent error modal shown when an import fails; Download calls OnDownErrorList
            // and Cancel calls OnCancel.
            builder.OpenComponent<MxModal>(159);
            builder.AddAttribute(160, "Title", T("Error"));
            builder.AddAttribute(161, "Persistent", true);
            builder.AddAttribute(162, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddAttribute(163, "CancelText", T("Cancel"));
            builder.AddAttribute(164, "SaveText", T("Download"));
            builder.AddAttribute(165, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddAttribute(166, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(167, "Value", dialog);
            builder.AddAttribute(168, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { dialog = value; }));
            builder.AddAttribute(169, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(170, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(172);
            // Captures the progress dialog instance into progressDlg after it is rendered.
            builder.AddComponentReferenceCapture(173, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        #endregion

        #region 覆写

        /// <summary>
        /// Shows the loading row until GetZoneChannelItems finishes, loads the zone list from the
        /// shared table or seeds a single default zone, and then builds the channel pool.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            IsLoading = true;
            List<H1_Zone>? zoneList = null;

            // The "as" cast yields null when the stored value is not a List<H1_Zone>, which leads
            // to the same default as a missing key.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_ZoneList"))
            {
                zoneList = H1Cps.H1_Table["H1_ZoneList"] as List<H1_Zone>;
            }

            if (zoneList != null)
            {
                List_Model = zoneList;
            }
            else
            {
                // The default zone is stored in the shared table only once SaveConfig runs after
                // some later change.
                List_Model = new List<H1_Zone>()
                {
                    new H1_Zone
                    {
                        ZoneAlias=T("zone")+" 1",
                        ZoneIndex="1",
                        ZoneBandAChannel=0,
                        ZoneBandBChannel=0,
                        ZoneChannel=new List<int>(),
                        ZoneSheetIndex=0
                    }
                };
            }
            // Computed after List_Model is set; the members and band choices of each zone are
            // filled in later by GetZoneChannelItems.
            ChannelList = GetChannelData();
            return base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only on the first render and is not awaited, so the page first appears with
                // the loading row; GetZoneChannelItems later clears IsLoading and re-renders
                // through InvokeAsync.
                _ = Task.Run(() =>
                {
                    GetZoneChannelItems();
                });
            }
        }

        /// <summary>
        /// Items-provider style page of zones: for StartIndex 20 and Count 10 it returns zones 20
        /// to 29 with List_Model.Count as the total, and fills in the channel data of each returned
        /// zone.
        /// </summary>
        private async ValueTask<ItemsProviderResult<H1_Zone>> GetZoneItems(ItemsProviderRequest request)
        {
            if (List_Model == null) return new ItemsProviderResult<H1_Zone>(new List<H1_Zone>(), 0);
            var items = List_Model.Skip(request.StartIndex).Take(request.Count);

            foreach (var item in items)
            {
                // GetChannelList contains no await, so its work finishes inside this call even
                // though the returned task is not awaited.
                GetChannelList(item);
            }
            return new ItemsProviderResult<H1_Zone>(items, List_Model.Count);
        }

        /// <summary>
        /// Same paging as GetZoneItems over the drawer's ArealList, with no extra processing of
        /// each item.
        /// </summary>
        private async ValueTask<ItemsProviderResult<AreaChannelType>> GetItems(ItemsProviderRequest request)
        {
            if (ArealList == null) return new ItemsProviderResult<AreaChannelType>(new List<AreaChannelType>(), 0);
            var items = ArealList.Skip(request.StartIndex).Take(request.Count);
            return new ItemsProviderResult<AreaChannelType>(items, ArealList.Count);
        }
        #endregion

        #region 事件
        /// <summary>
        /// Puts one row into edit mode: a row already being edited is left as it is; otherwise the
        /// previous edit row is switched back to read mode first, so at most one row is in edit
        /// mode.
        /// </summary>
        private void DoubleClickRow(H1_Zone item)
        {
            if (item != null && item.IsEdit)
            {
                return;
            }
            var editItem = List_Model.FirstOrDefault(l => l.IsEdit);
            if (editItem != null)
            {
                editItem.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }
        /// <summary>
        /// Builds one checkbox row per channel in the pool, checked when its RealChNum is in the
        /// zone's ZoneChannel, sorted by Id, and then opens the drawer.
        /// </summary>
        private async Task EditItem(H1_Zone item)
        {
            ArealList = new List<AreaChannelType>();
            currentItem = item;

            // With no channel pool the drawer opens with an empty list.
            if (ChannelList == null)
            {
                showDrawer = true;
                return;
            }

            foreach (var chItem in ChannelList)
            {
                // For example, with ZoneChannel [3, 7] and pool channels 3, 5 and 7, channels 3
                // and 7 are checked and 5 is not.
                if (item.ZoneChannel != null && item.ZoneChannel.Any(l => l.Equals(chItem.RealChNum)))
                {
                    ArealList.Add(new AreaChannelType()
                    {
                        Id = chItem.RealChNum,
                        Name = chItem.ChName,
                        Status = true
                    });
                }
                else
                {
                    ArealList.Add(new AreaChannelType()
                    {
                        Id = chItem.RealChNum,
                        Name = chItem.ChName,
                        Status = false
                    });
                }
            }
            // Sorting by Id puts the checkboxes in RealChNum order, whatever order the pool has.
            ArealList = ArealList.OrderBy(l => l.Id).ToList();
            showDrawer = true;
        }

        /// <summary> 获取zone 表格信道列表 </summary>
        /// <returns></returns>
        private List<H1_Channel> GetChannelData()
        {
            List<H1_Channel>? chList = null;
            // The "as" cast yields null for a missing key or a value of another type; either case
            // gives an empty pool.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                chList = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
            }
            List<H1_Channel> channelList = new List<H1_Channel>();
            // The first two stored channels are left out of the pool, so a stored list of exactly
            // two channels gives an empty pool.
            if (chList != null && chList.Count >= 2)
            {
                // The ChNum shift below is applied to the list TryDeepClone returns, not to the
                // entries read from the shared table.
                channelList = chList.Skip(2).ToList().TryDeepClone();
                channelList.ForEach(l =>
                {
                    if (l.ChNum.HasValue)
                    {
                        // ChNum is moved down by two to match the two skipped entries, e.g. 3
                        // becomes 1; zone membership uses RealChNum, which is kept as it is.
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }
            return channelList;
        }

        /// <summary>
        /// Renumbers the display index of each zone, fills in its channel data, then clears the
        /// loading state and re-renders on the renderer's dispatcher, since it is started from a
        /// thread-pool task.
        /// </summary>
        public async void GetZoneChannelItems()
        {
            try
            {
                foreach (var item in List_Model)
                {
                    // ZoneIndex is one plus the position of the first zone with the same
                    // ZoneSheetIndex; with sheet indexes 0, 1, 1 the zones get "1", "2", "2".
                    item.ZoneIndex = $"{List_Model.FindIndex(l => l.ZoneSheetIndex == item.ZoneSheetIndex) + 1}";
                    await GetChannelList(item);
                }
                // The catch below only clears IsLoading and does not request a re-render.
                IsLoading = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception) { IsLoading = false; }
        }

        /// <summary> 获取zone 表格扇区信道 </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public async Task GetChannelList(H1_Zone item)
        {
            // Turns the zone's ZoneChannel ids into its dropdown options, falls back to the first
            // two pool channels when none match, and makes the band A and B choices point to a
            // valid option.
            List<ComBoboxType> channelTypes = new List<ComBoboxType>();
            // Options keep the order of ZoneChannel; ids not in the pool are dropped, e.g.
            // ZoneChannel [7, 42] with pool ids 5, 7 and 9 gives the single option 7.
            if (item.ZoneChannel != null && item.ZoneChannel.Any() && ChannelList.Any(x => item.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
            {
                foreach (var zoneCh in item.ZoneChannel)
                {
                    var ch = ChannelList.FirstOrDefault(l => l.RealChNum.Equals(zoneCh));
                    if (ch != null)
                    {
                        channelTypes.Add(new ComBoboxType
                        {
                            Name = ch.ChName,
                            Id = ch.RealChNum,
                        });
                    }
                }
            }

            // When no member matched, ZoneChannel is replaced by the first one or two pool
            // channels that have a RealChNum, e.g. [5, 7] for the pool above.
            if (channelTypes.Count == 0 && ChannelList != null && ChannelList.Count > 0)
            {
                item.ZoneChannel = new();
                if (ChannelList.Count > 0)
                {
                    var firstChannel = ChannelList.First();
                    if (firstChannel.RealChNum.HasValue)
                    {
                        item.ZoneChannel.Add(firstChannel.RealChNum.Value);
                        channelTypes.Add(new ComBoboxType { Name = firstChannel.ChName, Id = firstChannel.RealChNum });
                    }
                }
                if (ChannelList.Count > 1)
                {
                    var secondChannel = ChannelList[1];
                    if (secondChannel.RealChNum.HasValue)
                    {
                        item.ZoneChannel.Add(secondChannel.RealChNum.Value);
                        channelTypes.Add(new ComBoboxType { Name = secondChannel.ChName, Id = secondChannel.RealChNum });
                    }
                }
            }

            // A band channel not among the options is reset to the first option; with options [7]
            // and ZoneBandAChannel 5, band A becomes 7 and takes its name.
            if (channelTypes.Count > 0 && !channelTypes.Any(l => l.Id.Equals(item.ZoneBandAChannel)))
            {
                item.ZoneBandAChannel = channelTypes.First().Id;
                item.ZoneBandAChannelName = channelTypes.First().Name;
            }
            if (channelTypes.Count > 0 && !channelTypes.Any(l => l.Id.Equals(item.ZoneBandBChannel)))
            {
                item.ZoneBandBChannel = channelTypes.First().Id;
                item.ZoneBandBChannelName = channelTypes.First().Name;
            }
            // The option list and ZoneCh_Sum come from the matched options, not from the raw
            // ZoneChannel, so ids outside the pool are not counted.
            item.ZoneChannelList = channelTypes;
            item.ZoneCh_Sum = channelTypes.Count;

        }

        private async Task DeleteItem(H1_Zone item)
        {
            // At least one zone is always kept; deleting the last one shows an error snackbar
            // instead.
            if (List_Model.Count == 1)
            {
                ShowMsgInfo(T("KeepLastZone"), AlertTypes.Error);
                return;
            }
            List_Model.Remove(item);
            //重新赋值 sheetIndex
            for (int i = 0; i < List_Model.Count; i++)
            {
                // After a removal every zone gets ZoneSheetIndex equal to its position from 0 and
                // ZoneIndex from "1"; removing the second of three zones gives indexes 0 and 1 and
                // labels "1" and "2".
                var zone = List_Model[i];
                zone.ZoneSheetIndex = i;
                zone.ZoneIndex = (i + 1).ToString();
            }
            // The shared table receives the renumbered list before the re-render.
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }

        private void PageChanged()
        {
            // Selects one page of zones; with _page 2 and 50 rows per page it takes zones 50 to
            // 99, then rebuilds the band option lists for that page.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
            SetZoneABChannelList();
        }

        private void DataSheetInit()
        {
            // Seeds one default zone when the list is null or empty; unlike OnInitializedAsync,
            // this zone gets no ZoneIndex, ZoneChannel or ZoneSheetIndex.
            if (List_Model == null || !List_Model.Any())
            {
                List_Model = new List<H1_Zone>()
                    {
                        new H1_Zone
                        {
                            ZoneAlias=T("zone")+" 1",
                            ZoneBandAChannel=0,
                            ZoneBandBChannel=0
                        }
                    };
            }
            ChannelList = GetChannelData();
        }

        #endregion

        #region 方法处理

        /// <summary> 设置扇区信道 </summary>
        private void SetZoneABChannelList()
        {
            // Rebuilt from scratch so that index n keeps matching PageList[n].
            BandChannelValList.Clear();
            foreach (var item in PageList)
            {
                // Without any matching member, the only option is "none" with Id 0.
                var channelList = new List<ComBoboxType>() { new ComBoboxType { Name = T("none"), Id = 0 } };
                if (item.ZoneChannel != null && item.ZoneChannel.Count > 0 && ChannelList.Any(x => item.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
                {
                    // Options follow the pool's order, not ZoneChannel's; ZoneChannel [9, 5] with
                    // pool ids 5, 7 and 9 gives options 5 then 9.
                    channelList = ChannelList.FindAll(x => item.ZoneChannel.Any(l => l.Equals(x.RealChNum))).Select(l => new ComBoboxType
                    {
                        Name = l.ChName,
                        Id = l.RealChNum
                    }).ToList();
                }
                BandChannelValList.Add(channelList);
            }
        }

        /// <summary> 设置扇区信道 </summary>
        /// <returns></returns>
        private async Task SetChannelValue()
        {
            // Without a zone chosen by EditItem, nothing is changed and a failure message is
            // shown.
            if (currentItem == null)
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                await InvokeAsync(StateHasChanged);
                return;
            }
            currentItem.ZoneChannel ??= new List<int>();
            try
            {
                // Only checkboxes whose Status is exactly true count; null and false are both
                // treated as unchecked.
                var AreaChStatusList = ArealList.Where(x => x.Status == true).ToList();
                currentItem.ZoneChannel.Clear();

                // A checked row with a null Id becomes channel 0; the list replaces ZoneChannel
                // outright.
                currentItem.ZoneChannel = AreaChStatusList?.Select(l => l.Id ?? 0).ToList() ?? new List<int>();

                currentItem.ZoneCh_Sum = currentItem.ZoneChannel.Count;
                // Rebuilds the options and band choices from the new membership; if nothing was
                // checked, GetChannelList refills ZoneChannel with the first two pool channels.
                await GetChannelList(currentItem);
            }
            catch (System.Exception e)
            {
                LogsUtil.Error(e.StackTrace ?? "");
            }
            // Saving is attempted even after the update above throws; only a SaveConfig failure
            // produces the error snackbar.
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

        private async Task CheckChange(int? id)
        {
            // Called after a checkbox changes: if more than 64 are now checked, the checkbox with
            // the given id is unchecked again; with 64 checked, checking a 65th gives 65 and
            // reverts that one.
            if (ArealList.Count(x => x.Status == true) > 64)
            {
                var item = ArealList.FirstOrDefault(x => x.Id == id);
                if (item != null)
                {
                    item.Status = false;
                }
                await ShowMsgInfo(T("ChannelCountIsLessThan64"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }

        private bool SaveConfig()
        {
            try
            {
                // Stores List_Model itself under "H1_ZoneList", replacing any earlier entry; later
                // changes to the zone objects are therefore visible through the table before the
                // next save as well.
                if (H1Cps.H1_Table.ContainsKey("H1_ZoneList"))
                {
                    H1Cps.H1_Table.Remove("H1_ZoneList");
                }
                H1Cps.H1_Table.Add("H1_ZoneList", List_Model);
            }
            catch (Exception e)
            {
                // Any exception, including a null H1_Table, is logged and reported as false.
                LogsUtil.Info(e.ToString());
                return false;
            }

            return true;
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Every message on this page goes through this helper, so all snackbars share the same
            // options.
            return Masa.Blazor.PopupServiceExtensions.EnqueueSnackbarAsync(PopupService, content, type, false, 5000);
        }

        /// <summary> 添加分区 </summary>
        private void OnAdd()
        {
            try
            {
                // At most 250 zones; adding beyond that shows an error and changes nothing.
                if (List_Model.Count >= 250)
                {
                    ShowMsgInfo(T("AddOutOfRangeZone"), AlertTypes.Error);
                    return;
                }
                var zoneName = T("zone");

                var index = 1; //最大支持250个区域设置
                // Picks the lowest free number for the alias: with "zone 1" and "zone 3" present
                // the new alias is "zone 2"; the search stops at 250.
                while (index < 250 && List_Model.Any(l => l.ZoneAlias.Equals($"{zoneName} {index}")))
                {
                    index++;
                }
                var zones = new List<ComBoboxType>();
                var item = new H1_Zone()
                {
                    ZoneAlias = $"{zoneName} {index}",

                    ZoneBandAChannel = 0,
                    ZoneBandBChannel = 0,
                    ZoneChannel = new List<int>(),
                    // The first zone of an empty list gets index 0.
                    ZoneSheetIndex = (List_Model.Max(l => l.ZoneSheetIndex) ?? -1) + 1
                };
                // ZoneIndex is the sheet index plus one, e.g. sheet index 4 gives "4"+1 = "5".
                item.ZoneIndex = (item.ZoneSheetIndex + 1).ToString();
                // The new zone gets the second pool channel and then the first as members, so
                // ZoneChannel is [second, first] when the pool has at least two channels.
                if (ChannelList != null && ChannelList.Any())
                {
                    if (ChannelList.Count >= 2)
                    {
                        var secondChannel = ChannelList[1];
                        // RealChNum.Value throws for a channel without a number; the catch at the
                        // end of this method swallows every exception here without a message.
                        item.ZoneChannel.Add(secondChannel.RealChNum.Value);
                        zones.Add(new ComBoboxType { Name = secondChannel.ChName, Id = secondChannel.RealChNum });
                    }
                    var firstChannel = ChannelList[0];
                    item.ZoneChannel.Add(firstChannel.RealChNum.Value);
                    zones.Add(new ComBoboxType { Name = firstChannel.ChName, Id = firstChannel.RealChNum });
                }
                // ZoneCh_Sum counts the members added above: 0, 1 or 2 depending on the pool size.
                item.ZoneCh_Sum = item.ZoneChannel.Count;
                item.ZoneChannelList = zones;
                List_Model.Add(item);
                // The band choices stay 0 here; GetChannelList fixes them the next time it runs
                // for this zone.
                SaveConfig();
            }
            catch (System.Exception)
            {
            }
        }

        private void GetPageLen()
        {
            // Page count by rounding up: 120 zones at 50 per page give 2 full pages and a
            // remainder of 20, so 3 pages; a null list gives 0.
            var totalLen = (List_Model?.Count ?? 0);
            pageLength = totalLen / PageListLen;
            if (totalLen % PageListLen > 0)
            {
                pageLength++;
            }
        }

        public void ValidateAlias(H1_Zone item)
        {
            // An empty alias is left as it is and not saved.
            if (string.IsNullOrEmpty(item.ZoneAlias))
            {
                return;
            }
            // The alias is limited to 16 bytes in GB2312 and then the whole list is saved.
            item.ZoneAlias = SubstringByBytes(item.ZoneAlias, 16);
            SaveConfig();
        }

        /// <summary>
        /// 根据字节数长度截取字符串
        /// </summary>
        /// <param name="value">要截取的字符串</param>
        /// <param name="byteLength">字节数长度</param>
        /// <returns></returns>
        public string SubstringByBytes(string value, int byteLength)
        {
            // 支持中文的编码（如GB2312或UTF-8）
            var encoding =GetGB2312Encoding();
            // Returns the longest prefix of value whose GB2312 byte count fits in byteLength; an
            // empty input or a non-positive limit gives an empty string.
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
                return string.Empty;
            var bytes = encoding.GetBytes(value);
            // Values that already fit are returned unchanged, so the per-character loop runs only
            // for values that are too long.
            if (bytes.Length <= byteLength)
                return value;
            // 找到截断点
            int byteCount = 0;
            int charCount = 0;
            // Walks the characters one by one, adding each character's own byte count, and stops
            // before the first one that would exceed the limit.
            for (int i = 0; i < value.Length; i++)
            {
                // 对于中文字符，通常占用3个字节（UTF-8）或2个字节（GB2312）
                int charBytes = encoding.GetByteCount(value[i].ToString()); // 对多字节字符进行特殊处理
                // With a limit of 16, eight two-byte characters use exactly 16 bytes, so a ninth
                // one would reach 18 and the cut falls after eight characters; twenty ASCII
                // characters are cut to sixteen.
                if (byteCount + charBytes > byteLength)
                    break;
                byteCount += charBytes;
                charCount++;
            }
            // 返回截取的部分
            return value.Substring(0, charCount);
        }

        public Encoding GetGB2312Encoding()
        {
            // The code-pages provider must be registered before GB2312 can be resolved on .NET
            // Core, where that encoding is not built in; registering it on every call lets this
            // method work no matter which caller runs first.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }

        #endregion

        #region 导出
        /// <summary> 导出 </summary>
        public async void OnExport()
        {
            try
            {
                // The suggested file name includes the local date and time; an empty result from
                // the save dialog means the user cancelled, so nothing is written.
                string defaultFileName = "Zone_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                string selectedFile = await FileService.SaveCsvFile(defaultFileName);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                // The progress dialog is shown and reset to zero before the background export
                // starts.
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                // ExportData runs on a thread-pool task; this handler waits for it before showing
                // the success message and closing the dialog.
                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);
                });
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                // OnExport is async void, so the catch below is the only place its errors are
                // handled.
                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        private async Task ExportData(string selectedFile)
        {
            //需要转换显示的值
            for (int i = 0; i < List_Model.Count; i++)
            {
                // Every zone is renumbered by position and its band names and member list are
                // refreshed before anything is written, since those text fields are what the CSV
                // holds.
                var model = List_Model[i];
                model.ZoneIndex = $"{i + 1}";
                if (ChannelList != null && ChannelList.Count != 0)
                {
                    // A band name becomes empty when its channel id is null or not found among the
                    // pool channels that have a RealChNum.
                    model.ZoneBandAChannelName = model.ZoneBandAChannel.HasValue && ChannelList.Any(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandAChannel)) ? ChannelList.Find(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandAChannel)).ChName : "";
                    model.ZoneBandBChannelName = model.ZoneBandBChannel.HasValue && ChannelList.Any(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandBChannel)) ? ChannelList.Find(l => l.RealChNum.HasValue && l.RealChNum.Equals(model.ZoneBandBChannel)).ChName : "";

                    // ZoneChannelMember is the pool names of the members joined with "|", in pool
                    // order; if no member matches, the previous value is kept.
                    if (model.ZoneChannel != null && model.ZoneChannel.Any() && ChannelList.Any(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum))))
                    {
                        var zoneChList = ChannelList.Where(x => model.ZoneChannel.Any(l => l.Equals(x.RealChNum)));
                        model.ZoneChannelMember = string.Join("|", zoneChList.Select(l => l.ChName));
                    }
                }
            }
            // Header names are localized on the shared static ZoneMap.ZoneModel, so the setting
            // persists for later imports and exports.
            ZoneMap.ZoneModel.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
            // The "Error" column is turned off for normal export; OnDownErrorList turns it back
            // on.
            if (ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
            {
                ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // The file is overwritten and written in GB2312, the same encoding ImportData reads
            // with.
            StreamWriter fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
            try
            {
                // 创建必要的对象
                var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);

                // RegisterClassMap with ZoneMap decides which H1_Zone properties become columns
                // and what their headers are.
                csv.Context.RegisterClassMap<ZoneMap>();
                csv.WriteHeader<H1_Zone>();
                await csv.NextRecordAsync();

                int processedRecords = 0;
                int totalRecords = List_Model.Count;
                foreach (var record in List_Model)
                {
                    csv.WriteRecord(record);
                    await csv.NextRecordAsync();

                    processedRecords++;
                    // Integer percentage from records done: with 3 records the steps are 33, 66
                    // and 100; an empty list writes only the header and never reaches this
                    // division.
                    var newVal = (processedRecords * 100) / totalRecords;
                    if (progressDlg.CurrentProgress < newVal)
                    {
                        progressDlg.SetProgress(newVal);
                    }
                }
            }
            finally
            {
                // 释放资源
                fileStream?.Dispose();
            }
        }

        #endregion

        #region 导入
        /// <summary> 导入 </summary>
        public async void OnImport()
        {
            try
            {
                // An empty path from the file picker means the user cancelled, and nothing is
                // imported.
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                progressDlg.ProgressTip = T($"Importing");
                progressDlg.ShowDlg();

                // ImportData runs on a thread-pool task and reports progress and results itself;
                // this handler closes the progress dialog afterwards.
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });

                progressDlg.Close();
            }
            catch (Exception ex)
            {
                // Errors thrown during the import are shown with the exception message attached to
                // the localized failure text.
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("导入失败") + ":" + ex.Message, AlertTypes.Error);
            }
        }

        private async Task ImportData(string file)
        {
            // The "Error" column is turned off and headers localized before parsing, so the file
            // is read with the same columns that a normal export writes.
            if (ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
            {
                ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            ZoneMap.ZoneModel.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
            // Reset first so that a parse failure leaves an empty list instead of the rows of an
            // earlier import.
            ImportZoneList = new List<H1_Zone>();

            try
            {
                CSVHelper helper = new CSVHelper();
                // The 250-row limit and GB2312 encoding are passed to the CSV helper along with
                // the ZoneMap columns.
                ImportZoneList = helper.GetCsvFileData<H1_Zone, ZoneMap>(file, ZoneMap.ZoneModel, 250, GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                // A parse error is shown by its localized message and ends the import; the current
                // zone list stays unchanged.
                progressDlg.Close();
                await ShowMsgInfo((T(ex.Message)), AlertTypes.Error);
                return;
            }
            var mailList = new List<H1_Zone>();
            if (ImportZoneList != null)
            {
                var i = 1;
                var isSuccess = true;
                var total = ImportZoneList.Count;
                foreach (var item in ImportZoneList)
                {
                    // Rows after the 250th are not processed.
                    if (i > 250)
                    {
                        break;
                    }
                    // Imported zones get sheet indexes starting at 1, unlike OnAdd and DeleteItem
                    // which count from 0, so every imported zone shows a delete icon.
                    item.ZoneSheetIndex = i;
                    i++;
                    var isExecute = true;
                    // The counter is advanced before the percentage is computed, so with 4 rows
                    // the first row reports 50.
                    var newVal = (i * 100) / total;
                    if (progressDlg.CurrentProgress < newVal)
                    {
                        progressDlg.SetProgress(newVal);
                    }
                    // A row with no alias, members or band names is skipped without an error and
                    // is left out of the new list.
                    if (string.IsNullOrEmpty(item.ZoneAlias) && string.IsNullOrWhiteSpace(item.ZoneChannelMember) && string.IsNullOrWhiteSpace(item.ZoneBandAChannelName) && string.IsNullOrWhiteSpace(item.ZoneBandBChannelName))
                    {
                        continue;
                    }

                    // Band names given without a member list mark the row as failed.
                    if (string.IsNullOrWhiteSpace(item.ZoneChannelMember))
                    {
                        if (!string.IsNullOrWhiteSpace(item.ZoneBandAChannelName) || !string.IsNullOrWhiteSpace(item.ZoneBandBChannelName))
                        {
                            item.ErrorMessage = $";{T("Zone_ChannelList_Error")}";
                            isSuccess = false;
                            continue;
                        }
                    }
                    // Members are the "|"-separated channel names of the CSV row.
                    var channelList = item.ZoneChannelMember.Split("|").ToList();

                    // Band checks in order: neither band in the members, band A missing, then band
                    // B missing; only the first matching case records a message, with a leading
                    // ";".
                    if (!(channelList.Any(l => l.Equals(item.ZoneBandAChannelName)) || channelList.Any(l => l.Equals(item.ZoneBandBChannelName))))
                    {
                        item.ErrorMessage = $";{T("Zone_ChannelList_Error")}";
                        isExecute = false;
                    }
                    else if (!(channelList.Any(l => l.Equals(item.ZoneBandAChannelName))))
                    {
                        item.ErrorMessage = $";{T("Zone_ChannelAList_Error")}";
                        isExecute = false;
                    }
                    else if (!(channelList.Any(l => l.Equals(item.ZoneBandBChannelName))))
                    {
                        // The band B message is appended with += while the earlier cases assign;
                        // all of them start with ";" for the join below.
                        item.ErrorMessage += $";{T("Zone_ChannelBList_Error")}";
                        isExecute = false;
                    }

                    // Every member name must equal the ChName of a pool channel; the missing names
                    // are listed joined by "|", e.g. ";<message>X|Y" for unknown X and Y.
                    if (channelList.Any(l => !this.ChannelList.Any(x => x.ChName.Equals(l))))
                    {
                        var channelNameList = channelList.FindAll(l => !this.ChannelList.Any(x => x.ChName.Equals(l)));
                        item.ErrorMessage += $";{T("Zone_ChannelListNotContain_Error")}{String.Join("|", channelNameList)}";
                        isExecute = false;
                    }
                    if (!isExecute)
                    {
                        // Removing the first character strips the leading ";", so ";A;B" becomes
                        // "A;B".
                        item.ErrorMessage = item.ErrorMessage.Substring(1);
                        isSuccess = false;
                        continue;
                    }

                    // Valid rows get the same 16-byte GB2312 alias limit as the inline editor.
                    item.ZoneAlias = SubstringByBytes(item.ZoneAlias, 16);
                    item.ZoneCh_Sum = channelList.Count;
                    var zoneChannels = this.ChannelList.Where(x => channelList.Any(l => l.Equals(x.ChName)));
                    // Member ids follow the pool's order, keep only the first 64, and turn a null
                    // RealChNum into 0; ZoneCh_Sum above is recomputed by GetChannelList when
                    // GetZoneChannelItems runs after a successful import.
                    item.ZoneChannel = zoneChannels?.Select(l => l.RealChNum.GetValueOrDefault()).Take(64).ToList() ?? new();
                    // At this point both band names are in the member list and every member name
                    // matched a pool channel, so each Find returns an entry.
                    item.ZoneBandAChannel = this.ChannelList.Find(l => l.ChName.Equals(item.ZoneBandAChannelName)).RealChNum;
                    item.ZoneBandBChannel = this.ChannelList.Find(l => l.ChName.Equals(item.ZoneBandBChannelName)).RealChNum;
                    mailList.Add(item);
                }
                // The list is replaced only when every non-blank row passed; one failing row keeps
                // the current zones and opens the error modal.
                if (isSuccess)
                {
                    progressDlg.SetProgress(100);
                    // Valid rows replace the list, the table entry is updated, and
                    // GetZoneChannelItems renumbers the zones and fills in their channel data
                    // before the re-render.
                    List_Model = mailList;
                    SaveConfig();
                    GetZoneChannelItems();
                    progressDlg.Close();
                    await InvokeAsync(StateHasChanged);
                    await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
                }
                else
                {
                    // ImportZoneList keeps all parsed rows with their ErrorMessage values for
                    // OnDownErrorList.
                    progressDlg.Close();
                    dialog = true;
                    await InvokeAsync(StateHasChanged);
                }
            }

        }

        private async void OnDownErrorList()
        {
            try
            {
                ZoneMap.ZoneModel.ForEach(l =>
                {
                    l.ExportName = T(l.Name);
                });
                // Unlike a normal export, the error file includes the "Error" column so each row's
                // message is written.
                if (ZoneMap.ZoneModel.Any(l => l.Name.Equals("Error")))
                {
                    ZoneMap.ZoneModel.Find(l => l.Name.Equals("Error")).IsExport = true;
                }
                string defaultFileName = "Zone_Error_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                string selectedFile = await FileService.SaveCsvFile(defaultFileName);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                // Overwrites the chosen file in GB2312.
                StreamWriter fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
                try
                {
                    // 创建必要的对象
                    var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);

                    csv.Context.RegisterClassMap<ZoneMap>();
                    // Writes every row of the last import, including blank and valid ones, with
                    // the header that WriteRecords emits; the modal closes only after a successful
                    // write.
                    csv.WriteRecords(ImportZoneList);
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
                finally
                {
                    // 释放资源
                    fileStream?.Dispose();
                }
            }
            catch (Exception ex)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }

        }
        private void OnCancel()
        {
            // Closes the error modal without saving; the current zone list was already left
            // unchanged by the failed import.
            dialog = false;
            StateHasChanged();
        }

        #endregion

    }
}
