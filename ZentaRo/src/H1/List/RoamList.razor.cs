/*
 * Blazor page that edits the H1 roam lists, which are kept in the shared H1Cps.H1_Table under the
 * key "H1_RoamList", and imports or exports them as GB2312-encoded CSV. OnInitializedAsync loads
 * or seeds List_Model, and every edit (inline row editing, the channel drawer, add, delete,
 * import) writes the same list object back to the table through SaveConfig. Channel choices come
 * from the "H1_ChannelList" entry via GetChannelData and are stored on each roam list as
 * RoadChList, a list of RealChNum values. Import and export share the static column descriptions
 * in RoamMap.cSVModels, whose ExportName and IsExport flags SetCsvFileName rewrites before each
 * run. A failed import keeps the parsed rows in ImportRoamList so the error dialog can write them
 * back out with their error messages.
 */
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using CsvHelper;
using CsvHelper.TypeConversion;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.CSVMap.Roam;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Rendering;

namespace ZentaRo.Pages.H1.List
{
    [Route("/H1/RoamList")]
    public class RoamList : Mxl.Web.Global.ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }

        [Inject] private AvaloniaFileService FileService { get; set; }

        [Inject] private IPopupService PopupService { get; set; }

        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject] private NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }

        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Row index not read by any method in this class; -1 means no row.
        /// </summary>
        private int currentRow = -1;

        /// <summary>
        /// Visibility of the channel drawer, bound two-way to MxDrawer; EditItem sets it to true
        /// after filling ArealList.
        /// </summary>
        private bool showDrawer;

        /// <summary>
        /// Current page, 1-based; PageChanged turns it into a slice of List_Model.
        /// </summary>
        private int _page = 1;

        /// <summary>
        /// Rows per page used by GetPageLen and PageChanged.
        /// </summary>
        private int PageListLen = 8;

        /// <summary>
        /// Page count computed by GetPageLen; OnAdd jumps to this last page.
        /// </summary>
        private int pageLength = 1;

        private string Theme => IsDarkMode ? "dark" : "default";

        private bool IsDarkMode { get; set; }

        /// <summary>
        /// Roam list whose channels are shown in the drawer; EditItem sets it and SetChannelValue
        /// writes the checked channels into it.
        /// </summary>
        private H1_Roam currentItem { get; set; }

        public List<H1_Roam> PageList { get; set; }

        /// <summary>
        /// Visibility of the import error modal; ImportData opens it when any row fails, and
        /// OnDownErrorList or OnCancel close it.
        /// </summary>
        private bool dialog { get; set; } = false;

        /// <summary>
        /// Rows parsed by the last import, kept after a failed import so OnDownErrorList can export
        /// them with their ErrorMsg values.
        /// </summary>
        public List<H1_Roam> ImportRoamList { get; set; }

        /// <summary>
        /// Assigned by the component reference capture at the end of BuildRenderTree, so it is only
        /// usable after the first render; import and export both drive it.
        /// </summary>
        private ProgressDlg progressDlg { get; set; } = default;

        /// <summary>
        /// When true, the table body shows a loading placeholder row instead of the virtualized
        /// rows.
        /// </summary>
        private bool IsLoading { get; set; }

        /// <summary>
        /// The roam lists shown in the table; SaveConfig stores this same list instance in
        /// H1Cps.H1_Table, so its mutations are what gets saved.
        /// </summary>
        [Parameter] public List<H1_Roam> List_Model { get; set; }

        /// <summary>
        /// Drawer entries, one per channel from GetChannelData, with Status marking whether the
        /// channel belongs to currentItem.
        /// </summary>
        public List<AreaChannelType> ArealList { get; set; }

        /// <summary>
        /// Builds the page by hand: a card with the Add, export and import buttons and the roam
        /// table, then the channel drawer, the import error modal and the progress dialog. The
        /// integer passed to each builder call is a fixed sequence number Blazor uses to diff
        /// renders, so a new element needs its own unused number rather than a renumbering of the
        /// others.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<MxCardTitle>(2);
                builder2.AddAttribute(3, "ChildContent", (RenderFragment)(builder3 =>
                {
                    // Toolbar buttons in order: OnAdd, OnExport and OnImport.
                    builder3.OpenComponent<MxButton>(4);
                    builder3.AddComponentParameter(5, "Style", "margin-top:10px");
                    builder3.AddComponentParameter(6, "Color", "primary");
                    builder3.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    builder3.AddAttribute(8, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(9, T("Add"))));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(10, "\r\n        ");
                    builder3.OpenComponent<MxButton>(11);
                    builder3.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                    builder3.AddComponentParameter(13, "Color", "primary");
                    builder3.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                    builder3.AddAttribute(15, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(16, T("导出"))));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(17, "\r\n        ");
                    builder3.OpenComponent<MxButton>(18);
                    builder3.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                    builder3.AddComponentParameter(20, "Color", "primary");
                    builder3.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                    builder3.AddAttribute(22, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(23, T("导入"))));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
                builder2.AddMarkupContent(24, "\r\n    ");
                builder2.OpenComponent<MxCardText>(25);
                builder2.AddAttribute(26, "ChildContent", (RenderFragment)(builder3 =>
                {
                    // Header columns follow the same order as the cells built per row below:
                    // index, alias, threshold, the three switches, channel count and operations.
                    builder3.OpenComponent<MsTable>(27);
                    builder3.AddComponentParameter(28, "FixedHeader", true);
                    builder3.AddComponentParameter(29, "Class", "cpstable1");
                    builder3.AddAttribute(30, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenElement(31, "thead");
                        builder4.OpenElement(32, "tr");
                        builder4.OpenElement(33, "th");
                        builder4.AddAttribute(34, "style", "width: 80px;min-width: 60px;left: 0px;");
                        builder4.AddContent(35, T("Index"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(36, "\r\n                    ");
                        builder4.OpenElement(37, "th");
                        builder4.AddAttribute(38, "class", "text-left");
                        builder4.AddContent(39, T("漫游列表别名"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(40, "\r\n                    ");
                        builder4.OpenElement(41, "th");
                        builder4.AddAttribute(42, "class", "text-left");
                        builder4.AddContent(43, T("信号强度阈值"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(44, "\r\n                    ");
                        builder4.OpenElement(45, "th");
                        builder4.AddAttribute(46, "class", "text-left");
                        builder4.AddContent(47, T("主动站点漫游"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(48, "\r\n                    ");
                        builder4.OpenElement(49, "th");
                        builder4.AddAttribute(50, "class", "text-left");
                        builder4.AddContent(51, T("返回当前信道"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(52, "\r\n                    ");
                        builder4.OpenElement(53, "th");
                        builder4.AddAttribute(54, "class", "text-left");
                        builder4.AddContent(55, T("跟随主站点设置"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(56, "\r\n                    ");
                        builder4.OpenElement(57, "th");
                        builder4.AddAttribute(58, "class", "text-left");
                        builder4.AddContent(59, T("信道数量"));
                        builder4.CloseElement();
                        builder4.AddMarkupContent(60, "\r\n                    ");
                        builder4.OpenElement(61, "th");
                        builder4.AddAttribute(62, "class", "text-center");
                        builder4.AddAttribute(63, "style", "width: 100px;min-width: 100px;right: 0px;");
                        builder4.AddContent(64, T("Operation"));
                        builder4.CloseElement();
                        builder4.CloseElement();
                        builder4.CloseElement();
                        builder4.AddMarkupContent(65, "\r\n            ");
                        builder4.OpenElement(66, "tbody");
                        // The placeholder spans all eight columns so the loading image sits across
                        // the whole table width.
                        if (IsLoading)
                        {
                            builder4.AddMarkupContent(67, "<tr><td colspan=\"8\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                        }
                        else
                        {
                            // Rows are virtualized over List_Model; SpacerElement "tr" keeps the
                            // spacer valid inside a tbody, and the list is read directly, so it
                            // must not be null at render time.
                            builder4.OpenComponent<Virtualize<H1_Roam>>(68);
                            builder4.AddComponentParameter(69, "Items", List_Model);
                            builder4.AddComponentParameter(70, "ItemSize", 10f);
                            builder4.AddComponentParameter(71, "OverscanCount", 10);
                            builder4.AddComponentParameter(72, "SpacerElement", "tr");
                            builder4.AddAttribute(73, "ChildContent", (RenderFragment<H1_Roam>)(context => builder5 =>
                            {
                                builder5.OpenElement(74, "tr");
                                builder5.AddAttribute(75, "id", "row-" + context.DataSheetIndex.ToString());
                                // Clicking a row calls DoubleClickRow, which puts that row into
                                // edit mode and takes any other row out of it.
                                builder5.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
                                // Rows are keyed by DataSheetIndex, which DeleteItem and
                                // ImportData renumber from 0 so keys stay unique.
                                builder5.SetKey(context.DataSheetIndex);
                                builder5.OpenElement(77, "td");
                                builder5.AddAttribute(78, "style", "left: 0px;max-width:50px");
                                builder5.AddContent(79, context.Index);
                                builder5.CloseElement();
                                builder5.AddMarkupContent(80, "\r\n                                ");
                                builder5.OpenElement(81, "td");
                                // Each editable cell shows plain text when the row is not in edit
                                // mode and an input bound to the same property when it is.
                                if (!context.IsEdit)
                                {
                                    builder5.AddContent(82, context.RoamListAlias);
                                }
                                else
                                {
                                    builder5.OpenComponent<MxInput<string>>(83);
                                    // On every input the alias is trimmed to 16 GB2312 bytes and
                                    // the list is saved.
                                    builder5.AddComponentParameter(84, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                                    builder5.AddComponentParameter(85, "Label", "");
                                    builder5.AddComponentParameter(86, "Type", "string");
                                    builder5.AddComponentParameter(87, "Dense", true);
                                    builder5.AddComponentParameter(88, "SingleLine", true);
                                    builder5.AddComponentParameter(89, "Outlined", true);
                                    builder5.AddComponentParameter(90, "Style", "");
                                    builder5.AddComponentParameter(91, "Value", context.RoamListAlias);
                                    builder5.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.RoamListAlias = value));
                                    builder5.AddComponentParameter(93, "ValueExpression", (Expression<Func<string>>)(() => context.RoamListAlias));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.AddMarkupContent(94, "\r\n                                 ");
                                builder5.OpenElement(95, "td");
                                if (!context.IsEdit)
                                {
                                    // Read-only mode shows the raw RSSIThreshold number rather
                                    // than RSSIThresholdName.
                                    builder5.AddContent(96, context.RSSIThreshold);
                                }
                                else
                                {
                                    builder5.OpenComponent<MxInput<int>>(97);
                                    builder5.AddComponentParameter(98, "Label", "");
                                    builder5.AddComponentParameter(99, "Type", "number");
                                    builder5.AddComponentParameter(100, "Dense", true);
                                    builder5.AddComponentParameter(101, "SingleLine", true);
                                    // The number input offers -120 to -80 in steps of 1; this only
                                    // shapes the control, and ImportData applies its own limits
                                    // from the CSV column settings.
                                    builder5.AddComponentParameter(102, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                                    {
                                        prop.Min = -120;
                                        prop.Step = 1;
                                        prop.Max = -80;
                                    }));
                                    builder5.AddComponentParameter(103, "Outlined", true);
                                    builder5.AddComponentParameter(104, "Style", "");
                                    builder5.AddComponentParameter(105, "Value", context.RSSIThreshold);
                                    builder5.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<int>(this, value => context.RSSIThreshold = value));
                                    builder5.AddComponentParameter(107, "ValueExpression", (Expression<Func<int>>)(() => context.RSSIThreshold));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.AddMarkupContent(108, "\r\n                                 ");
                                builder5.OpenElement(109, "td");
                                if (!context.IsEdit)
                                {
                                    // Read-only switch cells show the localized label that
                                    // FormatterData or the OnChange handler stored, not the bool
                                    // itself.
                                    builder5.AddContent(110, context.ActiveSiteRoamName);
                                }
                                else
                                {
                                    builder5.OpenComponent<MxCheckbox<bool>>(111);
                                    builder5.AddComponentParameter(112, "Label", "");
                                    builder5.AddComponentParameter(113, "Style", "min-width: 24px; width: 24px;");
                                    // Besides updating the bool, the OnChange handler refreshes
                                    // ActiveSiteRoamName so the label is correct once the row
                                    // leaves edit mode.
                                    builder5.AddComponentParameter(114, "OnChange", EventCallback.Factory.Create<bool>(this, () => ActiveSiteRoamOnChange(context)));
                                    builder5.AddComponentParameter(115, "Value", context.ActiveSiteRoam);
                                    builder5.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.ActiveSiteRoam = value));
                                    builder5.AddComponentParameter(117, "ValueExpression", (Expression<Func<bool>>)(() => context.ActiveSiteRoam));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.AddMarkupContent(118, "\r\n                                ");
                                builder5.OpenElement(119, "td");
                                if (!context.IsEdit)
                                {
                                    builder5.AddContent(120, context.ReturnToSelectedCHName);
                                }
                                else
                                {
                                    builder5.OpenComponent<MxCheckbox<bool>>(121);
                                    builder5.AddComponentParameter(122, "Label", "");
                                    builder5.AddComponentParameter(123, "Style", "min-width: 24px; width: 24px;");
                                    builder5.AddComponentParameter(124, "OnChange", EventCallback.Factory.Create<bool>(this, () => ReturnToSelectedCHOnChange(context)));
                                    builder5.AddComponentParameter(125, "Value", context.ReturnToSelectedCH);
                                    builder5.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.ReturnToSelectedCH = value));
                                    builder5.AddComponentParameter(127, "ValueExpression", (Expression<Func<bool>>)(() => context.ReturnToSelectedCH));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.AddMarkupContent(128, "\r\n                                ");
                                builder5.OpenElement(129, "td");
                                if (!context.IsEdit)
                                {
                                    builder5.AddContent(130, context.FollowAllMasterSiteConfigName);
                                }
                                else
                                {
                                    builder5.OpenComponent<MxCheckbox<bool>>(131);
                                    builder5.AddComponentParameter(132, "Label", "");
                                    builder5.AddComponentParameter(133, "Style", "min-width: 24px; width: 24px;");
                                    builder5.AddComponentParameter(134, "OnChange", EventCallback.Factory.Create<bool>(this, () => FollowAllMasterSiteConfigOnChange(context)));
                                    builder5.AddComponentParameter(135, "Value", context.FollowAllMasterSiteConfig);
                                    builder5.AddComponentParameter(136, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.FollowAllMasterSiteConfig = value));
                                    builder5.AddComponentParameter(137, "ValueExpression", (Expression<Func<bool>>)(() => context.FollowAllMasterSiteConfig));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.AddMarkupContent(138, "\r\n                            ");
                                builder5.OpenElement(139, "td");
                                // Channel count is shown read-only; it changes only through the
                                // drawer, OnAdd or import.
                                builder5.AddContent(140, context.RoamCHCount);
                                builder5.CloseElement();
                                builder5.AddMarkupContent(141, "\r\n                                ");
                                builder5.OpenElement(142, "td");
                                builder5.AddAttribute(143, "class", "text-center");
                                builder5.OpenComponent<MxIcon>(144);
                                builder5.AddComponentParameter(145, "Small", true);
                                builder5.AddComponentParameter(146, "Class", "mr-2");
                                // The edit icon opens the channel drawer for this row through
                                // EditItem.
                                builder5.AddComponentParameter(147, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
                                builder5.AddAttribute(148, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(149, "iconfont mx-edit")));
                                builder5.CloseComponent();
                                // The row with DataSheetIndex 0 never gets a delete icon, so the
                                // first roam list can only be removed by an import that replaces
                                // the whole list.
                                if (context.DataSheetIndex > 0)
                                {
                                    builder5.OpenComponent<MxIcon>(150);
                                    builder5.AddComponentParameter(151, "Small", true);
                                    builder5.AddComponentParameter(152, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                                    builder5.AddAttribute(153, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(154, "iconfont mx-delete")));
                                    builder5.CloseComponent();
                                }
                                builder5.CloseElement();
                                builder5.CloseElement();
                            }));
                            builder4.CloseComponent();
                        }
                        builder4.CloseElement();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(155, "\r\n\r\n\r\n");
            // Drawer listing every channel with a checkbox; saving it calls SetChannelValue, which
            // applies the checks to currentItem.
            builder.OpenComponent<MxDrawer>(156);
            builder.AddComponentParameter(157, "Title", T("Area_ChannelList"));
            builder.AddComponentParameter(158, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddComponentParameter(159, "SaveProps", (Action<ModalButtonProps>)(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddComponentParameter(160, "Width", (StringNumber)500);
            builder.AddComponentParameter(161, "Value", showDrawer);
            builder.AddComponentParameter(162, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => showDrawer = value));
            builder.AddAttribute(163, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<Virtualize<AreaChannelType>>(164);
                builder2.AddComponentParameter(165, "Items", ArealList);
                builder2.AddComponentParameter(166, "OverscanCount", 50);
                builder2.AddAttribute(167, "ChildContent", (RenderFragment<AreaChannelType>)(context => builder3 =>
                {
                    builder3.OpenElement(168, "ItemTemplate");
                    builder3.OpenElement(169, "div");
                    builder3.AddAttribute(170, "class", "m-vir-item");
                    builder3.OpenComponent<MxSubheader>(171);
                    builder3.AddComponentParameter(172, "Style", "overflow:visible");
                    builder3.AddAttribute(173, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<MxCheckbox<bool?>>(174);
                        // After a checkbox change, CheckChange counts checked entries and unchecks
                        // this one if more than 16 are checked.
                        builder4.AddComponentParameter(175, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(context.Id)));
                        builder4.AddComponentParameter(176, "Value", context.Status);
                        builder4.AddComponentParameter(177, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => context.Status = value));
                        builder4.AddComponentParameter(178, "ValueExpression", (Expression<Func<bool?>>)(() => context.Status));
                        builder4.AddAttribute(179, "LabelContent", (RenderFragment)(builder5 => builder5.AddContent(180, context.Name)));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(181, "\r\n\r\n ");
            // Persistent modal shown after a failed import; Download writes the rejected rows
            // through OnDownErrorList and Cancel only closes it.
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
            builder.AddAttribute(192, "ChildContent", (RenderFragment)(builder2 => builder2.AddContent(193, T("ImportErrorMsg"))));
            builder.CloseComponent();
            builder.AddMarkupContent(194, "\r\n");
            builder.OpenComponent<ProgressDlg>(195);
            // Captures the ProgressDlg instance into progressDlg; import and export dereference
            // it, so they rely on the page having rendered once.
            builder.AddComponentReferenceCapture(196, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads the roam lists from the shared table, or seeds one default list with
        /// DataSheetIndex 0 and no channels when the entry is missing or not a List&lt;H1_Roam&gt;.
        /// Every row then gets Index = DataSheetIndex + 1 and its display labels; the seeded list
        /// is not written to the table until some later call to SaveConfig.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            List<H1_Roam> dataList = null;
            //读取设置数据
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_RoamList"))
            {
                dataList = H1Cps.H1_Table["H1_RoamList"] as List<H1_Roam>;
            }
            if (dataList != null)
            {
                List_Model = dataList;
            }
            else
            {
                // 初始化数据
                List_Model = new List<H1_Roam>()
                {
                    new H1_Roam(){ RoamListAlias =$"{T("漫游列表")} 1",
                        RoadChList = new List<int>(),
                        DataSheetIndex=0,
                    }
                };
            }
            // For example a row with DataSheetIndex 4 shows Index "5".
            List_Model.ForEach(l =>
            {
                l.Index = (l.DataSheetIndex + 1).ToString();
                FormatterData(l);
            });
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Copies each value into its display field: the threshold as text and each of the three
        /// switches as the localized on or off label, which the read-only table cells show. It must
        /// run after any change to those bools made outside the checkbox handlers, as
        /// DoubleClickRow and OnAdd do.
        /// </summary>
        private async void FormatterData(H1_Roam item)
        {
            item.RSSIThresholdName = item.RSSIThreshold.ToString();
            item.ActiveSiteRoamName = item.ActiveSiteRoam ? T("开启") : T("关闭");
            item.ReturnToSelectedCHName = item.ReturnToSelectedCH ? T("开启") : T("关闭");
            item.FollowAllMasterSiteConfigName = item.FollowAllMasterSiteConfig ? T("开启") : T("关闭");
        }

        /// <summary>
        /// Opens the channel drawer for one roam list. Each channel from GetChannelData becomes an
        /// entry whose Id is RealChNum, whose Name is ChName and whose Status is true when
        /// RoadChList already contains that RealChNum; entries are then sorted by Id.
        /// </summary>
        private async Task EditItem(H1_Roam item)
        {
            var dbChannelList = GetChannelData();
            ArealList = new List<AreaChannelType>();
            currentItem = item;

            // ArealList and currentItem are set before this return, so a null channel list still
            // opens the drawer, just with no entries.
            if (dbChannelList == null) { showDrawer = true; return; }

            foreach (var chItem in dbChannelList)
            {
                if (item.RoadChList != null && item.RoadChList.Any(l => l.Equals(chItem.RealChNum)))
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
            ArealList = ArealList.OrderBy(l => l.Id).ToList();
            showDrawer = true;
        }

        /// <summary>
        /// Reads the channel table from H1Cps.H1_Table and drops its first two rows, so a table of
        /// two rows or fewer yields an empty list and a missing or mistyped entry does too.
        /// </summary>
        private List<H1_Channel> GetChannelData()
        {
            List<H1_Channel> dataList = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                dataList = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
            }
            var channelList = new List<H1_Channel>();
            if (dataList != null && dataList.Count >= 2)
            {
                // Each remaining row has ChNum lowered by 2, so a row with ChNum 5 is returned
                // with ChNum 3; RealChNum, which roam lists store, is left as it is.
                channelList = dataList.Skip(2).ToList().TryDeepClone();
                channelList.ForEach(l =>
                {
                    if (l.ChNum != null)
                    {
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }
            return channelList;
        }

        /// <summary>
        /// Removes one roam list, refusing when only one is left, then renumbers the rest so
        /// DataSheetIndex runs 0..n-1 and Index 1..n before saving. For example deleting the second
        /// of three lists moves the old third to DataSheetIndex 1 and Index "2".
        /// </summary>
        private async Task DeleteItem(H1_Roam item)
        {
            try
            {
                if (List_Model.Count == 1)
                {
                    return;
                }
                List_Model.Remove(item);
                for (int i = 0; i < List_Model.Count; i++)
                {
                    H1_Roam model = List_Model[i];
                    model.DataSheetIndex = i;
                    model.Index = (i + 1).ToString();
                }
                SaveConfig();
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Makes the clicked row the only row in edit mode. A row already being edited is left
        /// alone; any other edited row first gets its labels rebuilt by FormatterData so the
        /// read-only cells reflect the edits.
        /// </summary>
        private void DoubleClickRow(H1_Roam item)
        {
            if (item?.IsEdit == true) return;

            var beforeEdit = List_Model.FirstOrDefault(l => l.IsEdit);
            if (beforeEdit != null)
            {
                FormatterData(beforeEdit);
                beforeEdit.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Keeps ActiveSiteRoamName matching the checkbox so the label is right when the row leaves
        /// edit mode.
        /// </summary>
        private async void ActiveSiteRoamOnChange(H1_Roam item)
        {
            item.ActiveSiteRoamName = item.ActiveSiteRoam ? T("开启") : T("关闭");
        }

        private async void ReturnToSelectedCHOnChange(H1_Roam item)
        {
            item.ReturnToSelectedCHName = item.ReturnToSelectedCH ? T("开启") : T("关闭");
        }

        private async void FollowAllMasterSiteConfigOnChange(H1_Roam item)
        {
            item.FollowAllMasterSiteConfigName = item.FollowAllMasterSiteConfig ? T("开启") : T("关闭");
        }

        /// <summary>
        /// Fills PageList with the rows of page _page; with 8 rows per page, page 3 skips 16 rows
        /// and takes at most 8, so a 17-row list yields just the 17th row.
        /// </summary>
        private void PageChanged()
        {
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }

        /// <summary>
        /// Applies the drawer: currentItem's RoadChList becomes the Ids of the checked ArealList
        /// entries (a null Id becomes 0), RoamCHCount becomes their count, and the list is saved.
        /// The snackbar reports SaveSuccessfully only when SaveConfig returns true, and reports
        /// failure when no row was being edited.
        /// </summary>
        private async Task SetChannelValue()
        {
            if (currentItem != null)
            {
                try
                {
                    var currentItemIndex = List_Model.FindIndex(l => l.DataSheetIndex == currentItem.DataSheetIndex);
                    var dataList = ArealList.Where(l => l.Status == true).ToList();
                    currentItem.RoadChList?.Clear();
                    currentItem.RoadChList = dataList?.Select(l => l.Id.GetValueOrDefault())?.ToList() ?? new List<int>();
                    currentItem.RoamCHCount = currentItem.RoadChList.Count;
                }
                catch (Exception ex) { LogsUtil.Error(ex.StackTrace ?? ""); }

                if (SaveConfig())
                {
                    await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                }
                else
                {
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                }
            }
            else
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Keeps at most 16 channels checked: once 17 are checked, the entry with the given id is
        /// unchecked again and an error is shown.
        /// </summary>
        private async Task CheckChange(int? id)
        {
            if (ArealList.Count(x => x.Status == true) > 16)
            {
                var channel = ArealList.FirstOrDefault(x => x.Id == id);
                if (channel != null)
                {
                    channel.Status = false;
                }
                await ShowMsgInfo(T("ChannelCountIsLessThan16"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// 用于实体类数据保存
        /// </summary>
        /// <returns></returns>
        private bool SaveConfig()
        {
            try
            {
                // The entry is removed and re-added because Dictionary.Add throws on an existing
                // key; a null H1_Table throws here too, which is caught and turns into a false
                // result.
                if (H1Cps.H1_Table.ContainsKey("H1_RoamList"))
                {
                    H1Cps.H1_Table.Remove("H1_RoamList");
                }
                H1Cps.H1_Table.Add("H1_RoamList", List_Model);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 显示日志消息
        /// </summary>
        /// <param name="content"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Shows a snackbar of the given type for 5000 milliseconds.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Adds a new roam list, allowing at most 250. The alias takes the first free number after
        /// the localized base name, DataSheetIndex is one past the current maximum, and the new
        /// list starts with up to two channels taken from the channel table before it is saved and
        /// the view moves to the last page.
        /// </summary>
        private void OnAdd()
        {
            try
            {
                var channelList = GetChannelData();
                if (List_Model.Count >= 250)
                {
                    ShowMsgInfo(T("AddOutOfRangeZone"), AlertTypes.Error);
                    return;
                }
                string zoneName = T("漫游列表");
                int index = 1;
                // Finds the lowest unused suffix: with aliases "<name> 1" and "<name> 2" present,
                // index ends at 3; the loop stops at 249 at most.
                while (index < 250)
                {
                    if (!List_Model.Any(l => l.RoamListAlias.Equals($"{zoneName} {index}")))
                    {
                        break;
                    }
                    index++;
                }

                // 添加新的记录
                H1_Roam newItem = new()
                {
                    RoamListAlias = $"{zoneName} {index}",
                    RoadChList = new(),
                    // The first list of an empty list gets index 0.
                    DataSheetIndex = (List_Model.Max(l => (int?)l.DataSheetIndex) ?? -1) + 1,
                };
                // With two or more channels the second channel's RealChNum is added before the
                // first's, so RoadChList holds [second, first]; a channel with a null RealChNum
                // throws on .Value and the list is not added.
                if (channelList != null && channelList.Any())
                {
                    if (channelList.Count >= 2)
                    {
                        var secondCh = channelList[1];
                        newItem.RoadChList.Add(secondCh.RealChNum.Value);
                    }
                    var firstCh = channelList[0];
                    newItem.RoadChList.Add(firstCh.RealChNum.Value);
                }
                newItem.Index = (newItem.DataSheetIndex+1).ToString();
                newItem.RoamCHCount = newItem.RoadChList.Count;
                FormatterData(newItem);
                List_Model.Add(newItem);
                // Recomputing the page count first lets _page point at the page that now holds the
                // new row.
                GetPageLen();
                _page = pageLength;
                PageChanged();
                SaveConfig();
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Page count by ceiling division: 17 rows at 8 per page gives 17 / 8 = 2 with remainder 1,
        /// so 3 pages; a null or empty list gives 0.
        /// </summary>
        private void GetPageLen()
        {
            int len = List_Model?.Count ?? 0;
            pageLength = len / PageListLen;
            if (len % PageListLen > 0) { pageLength++; }
        }

        /// <summary>
        /// Limits an alias to 16 bytes in GB2312 and saves the list after every input event.
        /// </summary>
        public void ValidateAlias(H1_Roam item)
        {
            if (GetGB2312Encoding().GetByteCount(item.RoamListAlias) > 16)
            {
                item.RoamListAlias = SubstringByBytes(item.RoamListAlias, 16);
            }
            SaveConfig();
        }

        /// <summary>
        /// Cuts a string to at most byteLength bytes in GB2312 without splitting a two-byte
        /// character. Each byte above 127 is taken as the lead of a two-byte character and the loop
        /// skips its second byte; it stops before the first character that would overflow the
        /// limit. For example "ab" followed by two Chinese characters with a 5-byte limit counts 1,
        /// 1, then 2 for a total of 4; the next character would make 6, so the result is "ab" plus
        /// one character. Null, empty or a non-positive limit yields an empty string.
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding encoding = GetGB2312Encoding();
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
                return string.Empty;

            byte[] bytes = encoding.GetBytes(value);
            if (bytes.Length <= byteLength)
                return value;

            int currentByteCount = 0;
            int charIndex = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                int charLength = bytes[i] > 127 ? 2 : 1;
                currentByteCount += charLength;

                if (currentByteCount > byteLength)
                    break;
                charIndex += charLength;
                i += charLength - 1;
            }
            return encoding.GetString(bytes, 0, charIndex);
        }

        public Encoding GetGB2312Encoding()
        {
            // On .NET Core the GB2312 code page is only available after registering
            // CodePagesEncodingProvider; registering before every lookup keeps each caller
            // independent of call order.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }

        #region 导入导出

        // 导出
        private async void OnExport()
        {
            try
            {
                var selectedFile = await FileService.SaveCsvFile($"Roam_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.csv");
                if (string.IsNullOrEmpty(selectedFile))
                    return;

                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                var channelList = GetChannelData();

                for (int i = 0; i < List_Model.Count; i++)
                {
                    var model = List_Model[i];
                    model.Index = (i + 1).ToString();
                    // Rows with no matching channel keep whatever RoamChListMembers they already
                    // held.
                    if (model.RoadChList != null && channelList != null && channelList.Any(l => model.RoadChList.Any(x => x.Equals(l.RealChNum))))
                    {
                        model.RoamChListMembers = string.Join("|",
                            channelList
                            .Where(l => model.RoadChList.Any(x => x.Equals(l.RealChNum)))
                            .Select(l => l.ChName));
                    }
                }
                SetCsvFileName();

                CSVHelper csv = new CSVHelper();
                csv.SetProgress += SetExportProgress;

                await Task.Run(async () =>
                {
                    await csv.ExportData<H1_Roam, RoamMap>(selectedFile, List_Model, GetGB2312Encoding());
                });

                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.Message);
                progressDlg.Close();
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Only moves the progress bar forward, so a smaller value reported later is ignored.
        /// </summary>
        private void SetExportProgress(double progressNum)
        {
            if (progressDlg.CurrentProgress < progressNum)
            {
                progressDlg.SetProgress(progressNum);
            }
        }

        //导入
        private async void OnImport()
        {
            try
            {
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file)) { return; }
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();
                SetCsvFileName();
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Parses up to 250 rows, checks and converts each one, and replaces List_Model only if
        /// every row passed. Rows are renumbered from 0, aliases are cleaned and trimmed to 16
        /// GB2312 bytes, channel names are turned back into RealChNum values, and bool or numeric
        /// columns are converted from their text fields. If any row fails, List_Model is untouched
        /// and the error modal opens so the annotated rows can be downloaded.
        /// </summary>
        private async Task ImportData(string file)
        {
            ImportRoamList = new List<H1_Roam>();
            try
            {
                CSVHelper csv = new CSVHelper();
                // A parse failure closes the progress dialog and shows the exception message
                // through T before returning, so no row is processed.
                ImportRoamList = csv.GetCsvFileData<H1_Roam, RoamMap>(file, RoamMap.cSVModels, 250, GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
                return;
            }

            var index = 0;
            var result = true;
            var length = ImportRoamList.Count;
            // 获取对象的属性信息
            var properties = typeof(H1_Roam).GetProperties();
            // Only columns marked as bool or numeric need converting from the text read into their
            // "...Name" property.
            var filterList = RoamMap.cSVModels.Where(l => l.IsBool || l.IsNum).ToList();
            var channelList = GetChannelData();
            // SetEnum must run before the loop because the bool conversion below matches text
            // against each column's EnumList.
            SetEnum();
            foreach (var model in ImportRoamList)
            {
                if (index >= 250) { break; }
                model.DataSheetIndex = index;
                model.Index = (index + 1).ToString();
                // Integer division gives whole percentages: row 3 of 8 reports 3 * 100 / 8 = 37.
                var num = index * 100 / length;
                if (progressDlg.CurrentProgress < num)
                {
                    progressDlg.SetProgress(num);
                }
                // The three umlaut letters are replaced with plain letters before the GB2312 byte
                // limit is applied.
                if (!string.IsNullOrWhiteSpace(model.RoamListAlias))
                {
                    // 处理后台混乱的数据
                    model.RoamListAlias = model.RoamListAlias?
                        .Replace("ü", "u")
                        .Replace("ö", "o")
                        .Replace("ä", "a");
                    if (GetGB2312Encoding().GetByteCount(model.RoamListAlias) > 16)
                    {
                        model.RoamListAlias = SubstringByBytes(model.RoamListAlias, 16);
                    }
                }

                if (!string.IsNullOrEmpty(model.RoamChListMembers))
                {
                    // Every name in the "|" separated list must match a ChName in the channel
                    // table; otherwise the row gets an ErrorMsg naming the unknown channels and
                    // the import as a whole fails.
                    string[] scanChArys = model.RoamChListMembers.Split("|");
                    if (channelList != null && scanChArys.Any(l => !channelList.Any(x => x.ChName.Equals(l))))
                    {
                        var reStr = String.Join("|", scanChArys.Where(l => !channelList.Any(x => x.ChName.Equals(l))));
                        model.ErrorMsg = $"{T("ChannelList")}" + " 不包含" + reStr;
                        result = false;
                    }
                    else if (channelList != null)
                    {
                        // RoadChList follows channel table order, not the order of names in the
                        // file, and RoamCHCount is taken from it.
                        model.RoadChList = channelList.ToList().Where(l => scanChArys.Any(x => x.Equals(l.ChName))).Select(l => l.RealChNum.Value).ToList();
                        model.RoamCHCount = model.RoadChList.Count;
                    }
                }
                foreach (var item in filterList)
                {
                    // A column is converted only when the model has both the text property
                    // "<FieldName>Name" and the target property FieldName; otherwise it is
                    // skipped.
                    var name = $"{item.FieldName}Name";
                    if (!properties.Any(l => l.Name.Equals(name)))
                        continue;
                    if (!properties.Any(l => l.Name.Equals(item.FieldName))) continue;
                    //通过匿名属性名称获取类属性对象
                    PropertyInfo enumProperty = properties.First(l => l.Name.Equals(name));
                    PropertyInfo modelProperty = properties.First(l => l.Name.Equals(item.FieldName));

                    //获取model的属性值
                    object modelValue = enumProperty.GetValue(model);
                    if (modelValue == null || string.IsNullOrWhiteSpace(modelValue.ToString())) continue;
                    var valueStr = modelValue.ToString();
                    // The condition groups as (bool column needing translation whose text equals a
                    // localized enum name) or (column not needing translation whose text equals a
                    // raw enum name).
                    if (item.IsBool && item.IsNeedT && item.EnumList.Any(l => T(l.Name).Equals(valueStr)) || !item.IsNeedT && item.EnumList.Any(l => l.Name.Equals(valueStr)))
                    {
                        var com = item.IsNeedT ?
                            item.EnumList.Find(l => T(l.Name).Equals(valueStr)) :
                            item.EnumList.Find(l => l.Name.Equals(valueStr));
                        if (item.IsBool && properties.Any(l => l.Name.Equals(item.FieldName)))
                        {
                            // With the list from SetEnum, text matching the label of Id 0 sets
                            // false and any other match sets true.
                            modelProperty.SetValue(model, com.Id == 0 ? false : true);
                        }
                    }
                    else if (item.IsNum)
                    {
                        // Numeric text is clamped to the column's MinNum and MaxNum; if those were
                        // -120 and -80, a value of -60 would be stored as -80.
                        if (int.TryParse(valueStr, out int numValue))
                        {
                            if (numValue > item.MaxNum)
                            {
                                modelProperty.SetValue(model, (int)item.MaxNum);
                            }
                            else if (numValue < item.MinNum)
                            {
                                modelProperty.SetValue(model, (int)item.MinNum);
                            }
                            else
                            {
                                modelProperty.SetValue(model, numValue);
                            }
                        }
                        else
                        {
                            // Unparsable numbers append "; <column> <format error>" to ErrorMsg
                            // and mark the import failed, while the row itself is still processed.
                            result = false;
                            model.ErrorMsg = model.ErrorMsg + ";" + T(item.ExportName) + " " + T("IntForamtError");
                        }
                    }
                }
                index++;
            }
            if (result)
            {
                progressDlg.SetProgress(100);
                // The imported list replaces List_Model as a whole, so rows not in the file are
                // dropped and SaveConfig stores the new list.
                List_Model = ImportRoamList;
                SaveConfig();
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
        /// 设置枚举值
        /// </summary>
        /// <returns></returns>
        private void SetEnum()
        {
            var bollenumList = new List<ComBoboxType>()
            {
               new ComBoboxType(){ Name =T("开启"), Id=1},
               new ComBoboxType(){ Name =T("关闭"), Id=0}
            };
            // 获取当前类的所有字段
            FieldInfo[] fields = GetType().GetFields();
            foreach (var item in RoamMap.cSVModels.Where(l => l.IsBool))
            {
                if (item.IsBool)
                {
                    item.EnumList = bollenumList;
                }
                else
                {
                    var name = $"{item.FieldName}List";
                    if (!fields.Any(l => l.Name.Equals(name))) continue;
                    var dat = fields.First(l => l.Name.Equals(name)).GetValue(this);
                    if (dat != null)
                    {
                        item.EnumList = (List<ComBoboxType>)dat;
                    }
                }
            }
        }

        /// <summary>
        /// 设置数据修改后文件名称
        /// </summary>
        /// <param name="IsExportError">是否是导出错误的</param>
        private void SetCsvFileName(bool IsExportError = false)
        {
            if (RoamMap.cSVModels.Any(l => l.Name.Equals("Error"))) { RoamMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = IsExportError; }
            RoamMap.cSVModels.ForEach(l => { l.ExportName = T(l.Name); });
        }
        #endregion

        /// <summary>
        /// Writes the rows from the last import, including their ErrorMsg column, to a CSV file the
        /// user picks, using GB2312 and the RoamMap column map, then closes the error modal. If the
        /// save dialog is cancelled, the modal stays open.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                SetCsvFileName(true);
                var selectedFile = await FileService.SaveCsvFile($"Roam_Error_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.csv");
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                using StreamWriter writer = new StreamWriter(selectedFile, false, GetGB2312Encoding());

                using CsvWriter csv = new CsvWriter(writer, CultureInfo.InvariantCulture);
                // Registering RoamMap makes CsvWriter use the same column map as the import, with
                // the headers and Error visibility set just above by SetCsvFileName(true).
                csv.Context.RegisterClassMap<RoamMap>();
                csv.WriteRecords(ImportRoamList);
                //flush
                csv.Flush();
                writer.Flush();
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception e)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Closes the error modal without writing anything; ImportRoamList keeps the rejected rows
        /// until the next import.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }
    }
}
