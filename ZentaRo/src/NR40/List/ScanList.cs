/*
 * Renders a routed page, built in code on the render tree, that edits the scan lists kept in the
 * shared NR40Cps.NR40_Table under "NR40_ScanList". OnInitializedAsync takes the stored list, or a
 * single default list. After the first render, SetEnumData fills the option lists and the channel
 * list off the render thread, then turns every row's ids into display names through FormatterData.
 * Clicking a row switches it to inline editors. The edit icon opens a drawer whose channel
 * checklist SetChannelValue writes back to the row, rebuilding that row's priority and revert
 * choices. CSV export and import go through CSVHelper and the shared ScanMap column list in
 * GB2312; an import replaces the list only when every row resolves, and otherwise the annotated
 * rows can be downloaded. Channel ids on this page are the stored channel numbers plus one, with 0
 * reserved for a pseudo channel, and SaveConfig publishes changes by re-registering List_Model.
 */
using BlazorComponent;
using CpsHelper.Spec;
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
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.CSVMap.Scan;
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
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.List
{
    /// <summary>
    /// Blazor routes /NR40/ScanList to this component. Its markup is built in BuildRenderTree by
    /// code, so every sequence number below is a hand-chosen constant that must stay the same
    /// between renders.
    /// </summary>
    [Route("/NR40/ScanList")]
    public class ScanList : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        /// <summary>
        /// Supplies the save and open dialogs for CSV files. An empty returned path ends export,
        /// import or the error download without doing anything.
        /// </summary>
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// Used only through ShowMsgInfo, to queue snackbar messages.
        /// </summary>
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

        private bool isDataChanged;

        /// <summary>
        /// Rows shown in the table, one per scan list. This is the same list object as the table
        /// entry: it is taken from NR40Cps.NR40_Table at start and put back by SaveConfig, so
        /// changing a row changes shared data at once. A successful import swaps in a different
        /// list object.
        /// </summary>
        public List<NR40_Scan> List_Model = new List<NR40_Scan>();

        public List<NR40_Scan> PageList { get; set; }

        private int _page { get; set; } = 1;
        /// <summary>
        /// Rows per page for PageChanged and GetPageLen. The table itself renders every row of
        /// List_Model through Virtualize.
        /// </summary>
        private int PageListLen = 8;
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// Scan modes Carrier, Time and Search with Ids 0, 1 and 2, filled once by SetEnumData.
        /// Their Name is already translated text, and CSV import matches the mode column against
        /// it.
        /// </summary>
        public List<ComBoboxType> PriorityCHModes = new List<ComBoboxType>();
        /// <summary>
        /// Holds only the "none" entry (Id 65535). SetPriorityCHAndBackCH and SetChannelValue clone
        /// it to start every row's PriorityList, and the priority 1 cell offers it before a row has
        /// its own list.
        /// </summary>
        public List<ComBoboxType> PriorityOnes = new List<ComBoboxType>();
        public List<ComBoboxType> PriorityTwos = new List<ComBoboxType>();
        public List<ComBoboxType> DesignedChannels = new List<ComBoboxType>();
        /// <summary>
        /// Holds only the "last active channel" entry (Id 65535). It is cloned to start every row's
        /// BackPriorityList, and import uses it to recognise that name in the revert column.
        /// </summary>
        public List<ComBoboxType> BackPrioritys = new List<ComBoboxType>();
        /// <summary>
        /// Look-back A options: 46 entries with Ids 0 to 45. The look-back B list below has the
        /// same contents.
        /// </summary>
        public List<ComBoboxType> LookBackTimeAs = new List<ComBoboxType>();
        public List<ComBoboxType> LookBackTimeBs = new List<ComBoboxType>();
        /// <summary>
        /// Dropout delay options: 50 entries with Ids 0 to 49. The TX dwell list has the same
        /// contents.
        /// </summary>
        public List<ComBoboxType> DropoutDelayTimes = new List<ComBoboxType>();
        public List<ComBoboxType> TXDwellTimes = new List<ComBoboxType>();

        public List<List<ComBoboxType>> PriorityList = new List<List<ComBoboxType>>();
        public List<List<ComBoboxType>> DesignedChannelList = new List<List<ComBoboxType>>();
        public List<List<ComBoboxType>> BackPriorityList = new List<List<ComBoboxType>>();

        /// <summary>
        /// Channels offered on this page, built by GetChannelData: the pseudo channel 0 first, then
        /// the stored channels with their numbers shifted up by one. It stays empty until
        /// SetEnumData runs, so an edit or import before then sees no channels.
        /// </summary>
        private List<NR40_Channel> ChannelList = new List<NR40_Channel>();
        /// <summary>
        /// Checklist shown in the drawer for currentItem, rebuilt from scratch by EditItem. Id is
        /// the shifted channel number and Status is the tick. Row data changes only when
        /// SetChannelValue copies the ticked entries back.
        /// </summary>
        public List<CheckBoxListType> ScanChannelList { get; set; }
        /// <summary>
        /// The row whose members the drawer is editing. EditItem sets it and SetChannelValue reads
        /// it when the drawer is saved.
        /// </summary>
        public NR40_Scan currentItem { get; set; }
        public bool showDrawer { get; set; }
        /// <summary>
        /// Visibility of the import error modal. ImportData sets it when any row failed, and
        /// OnDownErrorList and OnCancel clear it.
        /// </summary>
        private bool dialog { get; set; }
        /// <summary>
        /// Rows read by the last CSV import. After a failed import they stay here so
        /// OnDownErrorList can write them out with their ErrorMsg text; after a successful one this
        /// list becomes List_Model.
        /// </summary>
        public List<NR40_Scan> ImportScanList { get; set; }
        /// <summary>
        /// Captured by reference in BuildRenderTree, so it is null until the first render has
        /// finished. Export and import set its tip, visibility and percentage.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }
        private Virtualize<CheckBoxListType> virtualizeComponent { get; set; }
        /// <summary>
        /// True from OnInitializedAsync until SetEnumData has resolved every row. While it is true,
        /// the table body is a single loading row instead of the rows.
        /// </summary>
        public bool IsLoading { get; set; }
        public List<CheckBoxListType> SelectChList { get; set; }

        /// <summary>
        /// Builds the page as four siblings: a card holding the toolbar and the table, the channel
        /// drawer, the import error modal and the progress dialog. Each RenderFragment lambda
        /// numbers its own sequence from 0, which is why the same small numbers recur inside them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(0);
                cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    // Three buttons with sequences 0, 1 and 2 call OnAdd, OnExport and OnImport.
                    // The fourth argument is a translation key passed to T.
                    RenderToolButton(titleBuilder, 0, "margin-top:10px", "Add", OnAdd);
                    RenderToolButton(titleBuilder, 1, "margin-top:10px;margin-left:20px", "导出", OnExport);
                    RenderToolButton(titleBuilder, 2, "margin-top:10px;margin-left:20px", "导入", OnImport);
                }));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(0);
                    textBuilder.AddComponentParameter(1, "FixedHeader", true);
                    textBuilder.AddComponentParameter(2, "Class", "cpstable1");
                    // RenderTableContent supplies both header and body. It is passed as a method
                    // group, so it reads IsLoading and List_Model at render time.
                    textBuilder.AddAttribute(3, "ChildContent", (RenderFragment)RenderTableContent);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxDrawer>(2);
            builder.AddComponentParameter(3, "Title", T("Scan_ChannelList"));
            // Saving the drawer runs SetChannelValue, which copies the ticked channels into
            // currentItem.
            builder.AddComponentParameter(4, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddComponentParameter(5, "SaveProps", new Action<ModalButtonProps>(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddComponentParameter(6, "Width", (StringNumber)500);
            // Value and ValueChanged form a two-way binding. When the drawer closes itself, the
            // callback stores false in showDrawer so the next render keeps it closed.
            builder.AddComponentParameter(7, "Value", showDrawer);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { showDrawer = value; }));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(drawerBuilder =>
            {
                // The channel checklist is virtualized with a 50 px item estimate, so only the
                // visible channels are rendered even when the channel list is long.
                drawerBuilder.OpenComponent<Virtualize<CheckBoxListType>>(0);
                drawerBuilder.AddComponentParameter(1, "Items", ScanChannelList);
                drawerBuilder.AddComponentParameter(2, "ItemSize", 50f);
                drawerBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment<CheckBoxListType>)(context => itemBuilder => RenderChannelItem(itemBuilder, context)));
                drawerBuilder.AddComponentReferenceCapture(4, value => virtualizeComponent = (Virtualize<CheckBoxListType>)value);
                drawerBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Shown after an import with any failed row. Persistent keeps it open on outside
            // clicks; Save downloads the annotated rows and Cancel only hides it.
            builder.OpenComponent<MxModal>(10);
            builder.AddComponentParameter(11, "Title", T("Error"));
            builder.AddComponentParameter(12, "Persistent", true);
            builder.AddComponentParameter(13, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddComponentParameter(14, "CancelText", T("Cancel"));
            builder.AddComponentParameter(15, "SaveText", T("Download"));
            builder.AddComponentParameter(16, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(17, "MaxWidth", (StringNumber)400);
            builder.AddComponentParameter(18, "Value", dialog);
            builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { dialog = value; }));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(0, T("ImportErrorMsg"))));
            builder.CloseComponent();

            // The progress dialog takes no parameters; the code drives it through the captured
            // reference.
            builder.OpenComponent<ProgressDlg>(21);
            builder.AddComponentReferenceCapture(22, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one toolbar button with a translated label. The sequence argument is the only
        /// number that has to differ between buttons.
        /// </summary>
        private void RenderToolButton(RenderTreeBuilder builder, int sequence, string style, string textKey, Action onClick)
        {
            // A region gives each button its own sequence space, so the same numbers can be reused
            // for every button.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddComponentParameter(2, "Color", "primary");
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(0, T(textKey))));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes a 12-column table: the fixed-left Index column, nine data columns, the channel
        /// count and the fixed-right Operation column. The loading row spans colspan 12 to match,
        /// so adding a column means changing both.
        /// </summary>
        private void RenderTableContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            builder.OpenElement(2, "th");
            builder.AddAttribute(3, "class", " text-start m-data-table__column--fixed-left first-fixed-column ");
            builder.AddAttribute(4, "style", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px;");
            builder.AddContent(5, T("Index"));
            builder.CloseElement();
            // These keys are translated into headers. Their order must match the cell order in
            // RenderScanRow: alias, mode, the two priorities, revert and the four times.
            var leftColumns = new[] { "ScanListAlias", "ScanMode", "Priority1", "Priority2", "RevertChannel", "LookBackTimeA", "LookBackTimeB", "DropoutDelayTime", "TXDwellTime" };
            foreach (var column in leftColumns)
            {
                // The loop reuses sequence numbers 6 to 9 for every header cell; the column array
                // is constant, so the same cells come out on every render.
                builder.OpenElement(6, "th");
                builder.AddAttribute(7, "class", "text-left");
                builder.AddAttribute(8, "style", "padding: 0 3px;");
                builder.AddContent(9, T(column));
                builder.CloseElement();
            }
            builder.OpenElement(10, "th");
            builder.AddAttribute(11, "class", "text-center");
            builder.AddAttribute(12, "style", "width: 200px;min-width: 150px;");
            builder.AddContent(13, T("ScanChannelCount"));
            builder.CloseElement();
            builder.OpenElement(14, "th");
            builder.AddAttribute(15, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(16, "style", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px;");
            builder.AddContent(17, T("Operation"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "tbody");
            // While SetEnumData is still running the rows have no resolved names yet, so a single
            // spinner row stands in for the body.
            if (IsLoading)
            {
                builder.AddMarkupContent(19, "<tr><td colspan=\"12\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
            }
            else
            {
                // Rows are virtualized. A row renders its own tr, and the spacers above and below
                // the rows are table rows too (SpacerElement "tr").
                builder.OpenComponent<Virtualize<NR40_Scan>>(20);
                builder.AddComponentParameter(21, "Items", List_Model);
                // ItemSize is the row-size estimate Virtualize uses to place its spacers.
                // OverscanCount renders 10 extra rows beyond the visible area.
                builder.AddComponentParameter(22, "ItemSize", 10f);
                builder.AddComponentParameter(23, "OverscanCount", 10);
                builder.AddComponentParameter(24, "SpacerElement", "tr");
                builder.AddComponentParameter(25, "ChildContent", (RenderFragment<NR40_Scan>)(context => rowBuilder => RenderScanRow(rowBuilder, context)));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one scan list as a table row. In view mode each cell shows the row's Name text
        /// for that field. In edit mode the cells show inputs bound to the row object itself, so an
        /// edit changes the shared data at once, and each change handler refreshes the matching
        /// Name for view mode.
        /// </summary>
        private void RenderScanRow(RenderTreeBuilder builder, NR40_Scan context)
        {
            builder.OpenElement(0, "tr");
            // The id is "row-" plus ScanSheetIndex, for example "row-0" for the first list, which
            // gives each row a distinct DOM id.
            builder.AddAttribute(1, "id", "row-" + context.ScanSheetIndex);
            // Any click on the row reaches DoubleClickRow, including clicks that bubble up from
            // the row's own inputs.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Rows are keyed by ScanSheetIndex. That is why delete and import renumber it:
            // duplicate keys would break the diff.
            builder.SetKey(context.ScanSheetIndex);

            builder.OpenElement(3, "td");
            builder.AddAttribute(4, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
            builder.AddAttribute(5, "style", "left: 0px;padding: 0 3px;");
            // Index is the 1-based text set from ScanSheetIndex, so the list with ScanSheetIndex 0
            // shows 1.
            builder.AddContent(6, context.Index);
            builder.CloseElement();

            builder.OpenElement(7, "td");
            builder.AddAttribute(8, "style", "padding: 0 3px;max-width:150px;min-width:120px;");
            if (!context.IsEdit)
            {
                builder.AddContent(9, context.ScanListAlias);
            }
            else
            {
                builder.OpenComponent<MxInput<string>>(10);
                // Each keystroke runs ValidateAlias against the row object.
                builder.AddComponentParameter(11, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                builder.AddComponentParameter(12, "Label", "");
                builder.AddComponentParameter(13, "Type", "string");
                builder.AddComponentParameter(14, "Dense", true);
                builder.AddComponentParameter(15, "SingleLine", true);
                builder.AddComponentParameter(16, "Outlined", true);
                builder.AddComponentParameter(17, "Style", "max-width:150px;min-width:120px;");
                builder.AddComponentParameter(18, "Value", context.ScanListAlias);
                // The typed text is written straight into the row. ValueExpression names that
                // property for Blazor's field identification.
                builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { context.ScanListAlias = value; }));
                builder.AddComponentParameter(20, "ValueExpression", (Expression<Func<string>>)(() => context.ScanListAlias));
                builder.CloseComponent();
            }
            builder.CloseElement();

            const string wideStyle = "max-width:120px;min-width:100px;";
            const string narrowStyle = "max-width:100px;min-width:80px;";

            // The mode select offers the three fixed modes. Choosing one may reset a priority in
            // PriorityCHModeOnChange and refreshes PriorityCHModeName.
            RenderChoiceCell<MxSelect<ComBoboxType, int?, int?>>(builder, 21, context.IsEdit, context.PriorityCHModeName, PriorityCHModes, true, wideStyle,
                context.PriorityCHMode, value => context.PriorityCHMode = value, () => context.PriorityCHMode, () => PriorityCHModeOnChange(context));

            // A row gets its own PriorityList once SetPriorityCHAndBackCH or SetChannelValue has
            // run for it; until then the cells use the page-wide lists. The two branches use
            // different region sequences (22 and 23 against 24 and 25), so switching between them
            // replaces the cells rather than patching them.
            if (context.PriorityList != null)
            {
                RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 22, context.IsEdit, context.PriorityOneName, context.PriorityList, true, wideStyle,
                    context.PriorityOne, value => context.PriorityOne = value, () => context.PriorityOne, () => PriorityOneOnChange(context, context.PriorityList));
                RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 23, context.IsEdit, context.PriorityTwoName, context.PriorityList, true, wideStyle,
                    context.PriorityTwo, value => context.PriorityTwo = value, () => context.PriorityTwo, () => PriorityTwoOnChange(context, context.PriorityList));
            }
            else
            {
                RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 24, context.IsEdit, context.PriorityOneName, PriorityOnes, true, wideStyle,
                    context.PriorityOne, value => context.PriorityOne = value, () => context.PriorityOne, () => PriorityOneOnChange(context, PriorityOnes));
                RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 25, context.IsEdit, context.PriorityTwoName, PriorityTwos, true, wideStyle,
                    context.PriorityTwo, value => context.PriorityTwo = value, () => context.PriorityTwo, () => PriorityTwoOnChange(context, context.PriorityList));
            }

            // The revert cell makes the same choice: the row's BackPriorityList when present, else
            // the page-wide BackPrioritys, using regions 26 and 27.
            if (context.BackPriorityList != null)
            {
                RenderChoiceCell<MxSelect<ComBoboxType, int?, int?>>(builder, 26, context.IsEdit, context.BackPriorityName, context.BackPriorityList, true, wideStyle,
                    context.BackPriority, value => context.BackPriority = value, () => context.BackPriority, () => BackPriorityOnChange(context, context.BackPriorityList));
            }
            else
            {
                RenderChoiceCell<MxSelect<ComBoboxType, int?, int?>>(builder, 27, context.IsEdit, context.BackPriorityName, BackPrioritys, true, wideStyle,
                    context.BackPriority, value => context.BackPriority = value, () => context.BackPriority, () => BackPriorityOnChange(context, BackPrioritys));
            }

            // The time cells pass translate as false because their option names are formatted
            // numbers such as "1.5", not translation keys.
            RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 28, context.IsEdit, context.LookBackTimeAName, LookBackTimeAs, false, narrowStyle,
                context.LookBackTimeA, value => context.LookBackTimeA = value, () => context.LookBackTimeA, () => LookBackTimeAOnChange(context));
            RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 29, context.IsEdit, context.LookBackTimeBName, LookBackTimeBs, false, narrowStyle,
                context.LookBackTimeB, value => context.LookBackTimeB = value, () => context.LookBackTimeB, () => LookBackTimeBOnChange(context));
            RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 30, context.IsEdit, context.DropoutDelayTimeName, DropoutDelayTimes, false, narrowStyle,
                context.DropoutDelayTime, value => context.DropoutDelayTime = value, () => context.DropoutDelayTime, () => DropoutDelayTimeOnChange(context));
            RenderChoiceCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 31, context.IsEdit, context.TXDwellTimeName, TXDwellTimes, false, narrowStyle,
                context.TXDwellTime, value => context.TXDwellTime = value, () => context.TXDwellTime, () => TXDwellTimeOnChange(context));

            builder.OpenElement(32, "td");
            builder.AddAttribute(33, "class", "text-center");
            builder.AddAttribute(34, "style", "padding: 0 3px;max-width:120px;min-width:70px;");
            // ScanChannelCount is shown as stored on the row by SetChannelValue, import, OnAdd or
            // SetPriorityCHAndBackCH; it is not recounted here.
            builder.AddContent(35, context.ScanChannelCount);
            builder.CloseElement();

            builder.OpenElement(36, "td");
            builder.AddAttribute(37, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(38, "style", "right: 0px;padding: 0 3px;");
            // The edit icon opens the member drawer for this row through EditItem.
            builder.OpenComponent<MxIcon>(39);
            builder.AddComponentParameter(40, "Small", true);
            builder.AddComponentParameter(41, "Class", "mr-2");
            builder.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(0, "iconfont mx-edit")));
            builder.CloseComponent();
            // The first list (index 0) never offers delete, which keeps at least one list.
            if (context.ScanSheetIndex > 0 && context.ScanSheetIndex != null)
            {
                builder.OpenComponent<MxIcon>(44);
                builder.AddComponentParameter(45, "Small", true);
                builder.AddComponentParameter(46, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                builder.AddAttribute(47, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(0, "iconfont mx-delete")));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one select or autocomplete cell, with the component chosen by TChoice. In view
        /// mode the cell shows displayText. In edit mode it binds an int? id to the row through
        /// setValue and valueExpression, and onChange must refresh the row's matching Name, because
        /// view mode shows that text rather than the id.
        /// </summary>
        private void RenderChoiceCell<TChoice>(RenderTreeBuilder builder, int sequence, bool isEdit, string displayText, List<ComBoboxType> items, bool translate, string inputStyle,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, Action onChange) where TChoice : IComponent
        {
            // Each cell is wrapped in a region so the fixed sequence numbers inside stay stable
            // across the many calls in one row.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            // The cell width is fixed here; only the inner control's width comes from inputStyle.
            builder.AddAttribute(1, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!isEdit)
            {
                builder.AddContent(2, displayText);
            }
            else
            {
                builder.OpenComponent<TChoice>(3);
                builder.AddComponentParameter(4, "Items", (IList<ComBoboxType>)items);
                builder.AddComponentParameter(5, "Outlined", true);
                builder.AddComponentParameter(6, "Style", inputStyle);
                builder.AddComponentParameter(7, "Label", "");
                // Mode and priority names are translation keys. Time names are formatted numbers
                // and are shown as they are.
                builder.AddComponentParameter(8, "ItemText", translate
                    ? new Func<ComBoboxType, string>(r => T(r.Name))
                    : new Func<ComBoboxType, string>(r => r.Name));
                // Each option binds by its Id; the Name is only shown.
                builder.AddComponentParameter(9, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                builder.AddComponentParameter(10, "OnChange", EventCallback.Factory.Create<int?>(this, onChange));
                builder.AddComponentParameter(11, "Value", value);
                builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                builder.AddComponentParameter(13, "ValueExpression", valueExpression);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one channel checkbox in the drawer. A tick writes into the CheckBoxListType
        /// entry, not into the row, and CheckChange then applies the channel 0 rule and the member
        /// count limits.
        /// </summary>
        private void RenderChannelItem(RenderTreeBuilder builder, CheckBoxListType context)
        {
            builder.OpenElement(0, "ItemTemplate");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "m-vir-item");
            builder.OpenComponent<MxSubheader>(3);
            builder.AddComponentParameter(4, "Style", "overflow:visible");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(subheaderBuilder =>
            {
                subheaderBuilder.OpenComponent<MxCheckbox<bool?>>(0);
                subheaderBuilder.AddComponentParameter(1, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(context.Id)));
                // Channel 0 is the pseudo channel and cannot be unticked from the drawer.
                subheaderBuilder.AddComponentParameter(2, "Disabled", context.Id == 0);
                subheaderBuilder.AddComponentParameter(3, "Value", context.Status);
                subheaderBuilder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { context.Status = value; }));
                subheaderBuilder.AddComponentParameter(5, "ValueExpression", (Expression<Func<bool?>>)(() => context.Status));
                // The label shows Name as given; the pseudo channel's name was already translated
                // when GetChannelData built it.
                subheaderBuilder.AddAttribute(6, "LabelContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(0, context.Name)));
                subheaderBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Picks the data before the first render and turns on the loading row. Option lists and
        /// names come later, from SetEnumData.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            IsLoading = true;
            // The as-cast yields null if the stored value is not a List<NR40_Scan>, which leads to
            // the default branch below.
            var list = NR40Cps.NR40_Table["NR40_ScanList"] as List<NR40_Scan>;
            if (list != null)
            {
                List_Model = list;
            }
            else
            {
                // With no saved table, one default list with index 0 is shown. It is not
                // registered until a later save.
                List_Model = new List<NR40_Scan>()
                {
                    new NR40_Scan(){ScanListAlias=T("Menu_Scan")+" 1",ScanChannelCount=0,ScanSheetIndex=0}
                };
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Both helpers return true when no channel has exactly this ChName. The comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        private bool IsUnknownChannel(string l) => !ChannelList.Any(x => x.ChName.Equals(l));
        private bool IsMissingChannel(string l) => !ChannelList.Any(x => x.ChName.Equals(l));

        /// <summary>
        /// SetEnumData appends to the option lists, so starting it only on the first render keeps
        /// every option from being added twice.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Option lists are filled after the first render so the page can show its loading
                // state first.
                _ = Task.Run(() =>
                {
                    SetEnumData();
                });
            }
        }

        /// <summary>
        /// Fills every option list, loads ChannelList, resolves all row names and then clears the
        /// loading state. The order matters, because SetPriorityCHAndBackCH and FormatterData both
        /// read the lists built here.
        /// </summary>
        private async Task SetEnumData()
        {
            // Ids 0, 1 and 2 are the values stored in PriorityCHMode. PriorityCHModeOnChange tests
            // 1 and 2 by number.
            PriorityCHModes.Add(new ComBoboxType() { Name = T("ScanMode_Carrier"), Id = 0 });
            PriorityCHModes.Add(new ComBoboxType() { Name = T("ScanMode_Time"), Id = 1 });
            PriorityCHModes.Add(new ComBoboxType() { Name = T("ScanMode_Search"), Id = 2 });
            // 65535 is the id for "none" in priority 1 and 2. Real channels use 0 and up.
            PriorityOnes.Add(new ComBoboxType() { Name = T("none"), Id = 65535 });
            // 65535 in the revert list means the last active channel.
            BackPrioritys.Add(new ComBoboxType() { Name = T("DesignatedTransmissionChannel_LastActiveChannel"), Id = 65535 });
            // ChannelList is built after the fixed entries above because every row's option lists
            // are assembled from it in the last step.
            ChannelList = GetChannelData();
            // Look-back options: Id i shows 0.5 + 0.1·i for i = 0 to 45, which is 0.5 to 5.0 s.
            // For example, Id 10 shows "1.5".
            for (int i = 0; i <= 45; i++)
            {
                // Decimal arithmetic keeps each step exact: i = 45 gives 0.5 + 4.5 = 5.0, which is
                // shown as "5.0".
                LookBackTimeAs.Add(new ComBoboxType()
                {
                    Name = (0.5m + 0.1m * i).ToString("N1"),
                    Id = i
                });
                LookBackTimeBs.Add(new ComBoboxType()
                {
                    Name = (0.5m + 0.1m * i).ToString("N1"),
                    Id = i
                });
            }
            // Dropout and dwell options: Id i − 1 shows i·0.1 for i = 1 to 50, which is 0.1 to
            // 5.0. Id 0 shows "0.1" and Id 49 shows "5.0".
            for (int i = 1; i <= 50; i++)
            {
                DropoutDelayTimes.Add(new ComBoboxType()
                {
                    Name = (i * 0.1m).ToString("N1"),
                    Id = i - 1
                });
                TXDwellTimes.Add(new ComBoboxType()
                {
                    Name = (i * 0.1m).ToString("N1"),
                    Id = i - 1
                });
            }
            // Names for existing rows can only be resolved after every option list above is
            // filled, so this call must come last.
            GetBackAndOneAndTwoPriority();
            // The table shows a loading row until this point. It runs off the render thread, so
            // the re-render is marshalled through InvokeAsync.
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }

        private async Task EditItem(NR40_Scan item)
        {
            // A new checklist is built for every edit, so ticks from another row never carry over.
            // The row itself stays unchanged until SetChannelValue runs, and the next EditItem
            // discards any unsaved ticks.
            ScanChannelList = new List<CheckBoxListType>();
            currentItem = item;
            if (ChannelList == null)
            {
                showDrawer = true;
                return;
            }
            // Every channel appears in the checklist, ticked when its shifted number is in the
            // row's ScanChannelList. For example, a row with members {0, 3} ticks the pseudo
            // channel and the stored channel 2.
            foreach (var chItem in ChannelList)
            {
                // Membership is compared with the shifted ids from GetChannelData. Channel 0 is
                // always shown ticked.
                if (item.ScanChannelList != null && item.ScanChannelList.Any(l => l.Equals(chItem.RealChNum)))
                {
                    ScanChannelList.Add(new CheckBoxListType()
                    {
                        Id = chItem.RealChNum,
                        Name = chItem.ChName,
                        Status = true
                    });
                }
                else if (chItem.RealChNum.HasValue && chItem.RealChNum == 0)
                {
                    ScanChannelList.Add(new CheckBoxListType()
                    {
                        Id = chItem.RealChNum,
                        Name = chItem.ChName,
                        Status = true
                    });
                }
                else
                {
                    ScanChannelList.Add(new CheckBoxListType()
                    {
                        Id = chItem.RealChNum,
                        Name = chItem.ChName,
                        Status = false
                    });
                }
            }
            // Ordered by id so the pseudo channel 0 is always at the top.
            ScanChannelList = ScanChannelList.OrderBy(l => l.Id).ToList();
            showDrawer = true;
            // InvokeAsync re-renders through the dispatcher, so the drawer opens with the freshly
            // built list.
            await InvokeAsync(StateHasChanged);
        }

        private async Task DeleteItem(NR40_Scan item)
        {
            // At least one scan list always remains.
            if (List_Model.Count == 1) return;
            List_Model.Remove(item);
            // Renumbers after removal so ScanSheetIndex stays contiguous from 0 and the shown
            // Index is 1-based. Row keys and ids use ScanSheetIndex.
            for (int i = 0; i < List_Model.Count; i++)
            {
                var model = List_Model[i];
                model.ScanSheetIndex = i;
                model.Index = (i + 1).ToString();
            }
            // SaveConfig publishes the shortened list. Priority and member ids are channel
            // numbers, not list indices, so the renumbering does not touch them.
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }

        private async Task CheckChange(int? id)
        {
            // Channel 0 cannot be unticked. Its checkbox is also disabled, and this re-ticks it in
            // case the click gets through.
            if (id == 0)
            {
                if (ScanChannelList.Any(x => x.Id == id))
                {
                    ScanChannelList.Find(x => x.Id == id).Status = true;
                }
                return;
            }

            // The count includes the always-ticked channel 0. Past 128 the last tick is undone; at
            // 0 the last untick is undone, so at least one member always remains.
            var count = ScanChannelList.Count(x => x.Status == true);
            // For example, with channel 0 and 128 other channels ticked the count is 129, so the
            // newly ticked entry is cleared again and the error is shown.
            if (count > 128)
            {
                if (ScanChannelList.Any(x => x.Id == id))
                {
                    ScanChannelList.Find(x => x.Id == id).Status = false;
                }
                await ShowMsgInfo(T("ChannelCountIsLessThan128"), AlertTypes.Error);
            }
            else if (count == 0)
            {
                if (ScanChannelList.Any(x => x.Id == id))
                {
                    ScanChannelList.Find(x => x.Id == id).Status = true;
                }
                await ShowMsgInfo(T("KeepLastChannel"), AlertTypes.Error);
            }
            else
            {
                await Task.CompletedTask;
            }
        }

        /// <summary>
        /// Saves the drawer's ticks into currentItem: the ticked ids become ScanChannelList and
        /// ScanChannelCount, and the row's PriorityList, DesignChannelList and BackPriorityList are
        /// rebuilt in the same shape that SetPriorityCHAndBackCH makes. It does not run
        /// FormatterData, so the row's chosen priority and revert ids and their names stay as they
        /// were.
        /// </summary>
        private async Task SetChannelValue()
        {
            if (currentItem != null)
            {
                try
                {
                    // Only ticked entries become members. Ids were shifted by GetChannelData, so 0
                    // is the pseudo channel.
                    var scanCh = ScanChannelList.Where(x => x.Status == true).ToList();
                    currentItem.ScanChannelList?.Clear();
                    // A ticked entry with a null Id is stored as 0.
                    currentItem.ScanChannelList = scanCh?.Select(l => l.Id ?? 0).ToList() ?? new List<int>();
                    // The count includes the pseudo channel 0 whenever it is ticked; with channel
                    // 0 and three others ticked it is 4.
                    currentItem.ScanChannelCount = currentItem.ScanChannelList.Count;
                    // The copies from TryDeepClone start the priority and revert lists with their
                    // 65535 entries; priorityOnes starts empty.
                    var priorityTwos = PriorityOnes.TryDeepClone();
                    List<ComBoboxType> priorityOnes = new List<ComBoboxType>();
                    var backPrioritys = BackPrioritys.TryDeepClone();
                    // When channel 0 is not among the ticked members it is still added as a
                    // choice, so priority and revert can always point at it.
                    if (!scanCh.Any(l => l.Id == 0))
                    {
                        if (ScanChannelList.Any(l => l.Id == 0))
                        {
                            var cbScanchDefult = ScanChannelList.Find(l => l.Id == 0);
                            priorityTwos.Add(new ComBoboxType { Name = cbScanchDefult.Name, Id = cbScanchDefult.Id });
                            priorityOnes.Add(new ComBoboxType { Name = cbScanchDefult.Name, Id = cbScanchDefult.Id });
                            backPrioritys.Add(new ComBoboxType { Name = cbScanchDefult.Name, Id = cbScanchDefult.Id });
                        }
                    }
                    // Ticked channels are added in checklist order, which EditItem sorted by id.
                    foreach (var channel in scanCh)
                    {
                        priorityTwos.Add(new ComBoboxType { Name = channel.Name, Id = channel.Id });
                        priorityOnes.Add(new ComBoboxType { Name = channel.Name, Id = channel.Id });
                        backPrioritys.Add(new ComBoboxType { Name = channel.Name, Id = channel.Id });
                    }
                    // priorityTwos, which starts with "none", becomes the PriorityList used by
                    // both priority cells. priorityOnes, which holds channels only, becomes
                    // DesignChannelList.
                    currentItem.PriorityList = priorityTwos;
                    currentItem.DesignChannelList = priorityOnes;
                    currentItem.BackPriorityList = backPrioritys;
                    SaveConfig();
                }
                catch (Exception e)
                {
                    // Only the stack trace is logged, without the exception message.
                    LogsUtil.Error(e.StackTrace ?? "");
                }

                // The result shown comes from a second save after the try. A failure inside the
                // try is only logged.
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
        /// Publishes List_Model under the "NR40_ScanList" key by removing any existing entry and
        /// adding the current list. It returns true unless that throws; then the exception is
        /// logged at info level and false is returned.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                if (NR40Cps.NR40_Table.ContainsKey("NR40_ScanList"))
                {
                    // Re-registers the same List_Model reference under the key. Later edits to
                    // rows are visible through the shared table without another save.
                    NR40Cps.NR40_Table.Remove("NR40_ScanList");
                }
                NR40Cps.NR40_Table.Add("NR40_ScanList", List_Model);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        private void PriorityCHModeOnChange(NR40_Scan item)
        {
            // Time mode resets priority 2 to channel 0, and Search mode resets priority 1 to
            // channel 0.
            if (item.PriorityCHMode == 1)
            {
                item.PriorityTwo = 0;
            }
            else if (item.PriorityCHMode == 2)
            {
                item.PriorityOne = 0;
            }
            // The name is refreshed for view mode; a mode id not found in the options leaves the
            // old name.
            if (item.PriorityCHMode != null && PriorityCHModes != null && PriorityCHModes.Any(l => l.Id.Equals(item.PriorityCHMode)))
            {
                item.PriorityCHModeName = PriorityCHModes.First(l => l.Id.Equals(item.PriorityCHMode)).Name;
            }
        }

        /// <summary>
        /// Copies the Name of the chosen priority 1 option onto the row for view mode, searching
        /// the same list the cell offered. If the id is not in that list, the old name stays.
        /// </summary>
        private async void PriorityOneOnChange(NR40_Scan item, List<ComBoboxType> items)
        {
            if (item.PriorityOne != null && items != null && items.Any(l => l.Id.Equals(item.PriorityOne)))
            {
                item.PriorityOneName = items.First(l => l.Id.Equals(item.PriorityOne)).Name;
            }
        }

        /// <summary>
        /// Priority 2 counterpart of PriorityOneOnChange; it searches the list passed in by the
        /// cell.
        /// </summary>
        private async void PriorityTwoOnChange(NR40_Scan item, List<ComBoboxType> items)
        {
            if (item.PriorityTwo != null && items != null && items.Any(l => l.Id.Equals(item.PriorityTwo)))
            {
                item.PriorityTwoName = items.First(l => l.Id.Equals(item.PriorityTwo)).Name;
            }
        }

        /// <summary>
        /// Revert counterpart: copies the Name of the chosen BackPriority option from the list the
        /// cell offered.
        /// </summary>
        private async void BackPriorityOnChange(NR40_Scan item, List<ComBoboxType> items)
        {
            if (item.BackPriority != null && items != null && items.Any(l => l.Id.Equals(item.BackPriority)))
            {
                item.BackPriorityName = items.First(l => l.Id.Equals(item.BackPriority)).Name;
            }
        }

        /// <summary>
        /// Refreshes LookBackTimeAName from the shared look-back A options; for example, Id 10
        /// gives "1.5".
        /// </summary>
        private async void LookBackTimeAOnChange(NR40_Scan item)
        {
            if (item.LookBackTimeA != null && LookBackTimeAs != null && LookBackTimeAs.Any(l => l.Id.Equals(item.LookBackTimeA)))
            {
                item.LookBackTimeAName = LookBackTimeAs.First(l => l.Id.Equals(item.LookBackTimeA)).Name;
            }
        }

        /// <summary>
        /// Does the same for look-back B, whose options are identical.
        /// </summary>
        private async void LookBackTimeBOnChange(NR40_Scan item)
        {
            if (item.LookBackTimeB != null && LookBackTimeBs != null && LookBackTimeBs.Any(l => l.Id.Equals(item.LookBackTimeB)))
            {
                item.LookBackTimeBName = LookBackTimeBs.First(l => l.Id.Equals(item.LookBackTimeB)).Name;
            }
        }

        /// <summary>
        /// Refreshes DropoutDelayTimeName; for example, Id 4 gives "0.5".
        /// </summary>
        private async void DropoutDelayTimeOnChange(NR40_Scan item)
        {
            if (item.DropoutDelayTime != null && DropoutDelayTimes != null && DropoutDelayTimes.Any(l => l.Id.Equals(item.DropoutDelayTime)))
            {
                item.DropoutDelayTimeName = DropoutDelayTimes.First(l => l.Id.Equals(item.DropoutDelayTime)).Name;
            }
        }

        /// <summary>
        /// Refreshes TXDwellTimeName from the dwell options; for example, Id 9 gives "1.0".
        /// </summary>
        private async void TXDwellTimeOnChange(NR40_Scan item)
        {
            if (item.TXDwellTime != null && TXDwellTimes != null && TXDwellTimes.Any(l => l.Id.Equals(item.TXDwellTime)))
            {
                item.TXDwellTimeName = TXDwellTimes.First(l => l.Id.Equals(item.TXDwellTime)).Name;
            }
        }

        /// <summary>
        /// Prepares every row for display: it sets the 1-based Index from ScanSheetIndex and
        /// resolves ids into names. A null ScanSheetIndex gives an empty Index. FormatterData
        /// contains no await, so each row is complete when the call returns even though its Task is
        /// discarded.
        /// </summary>
        private void GetBackAndOneAndTwoPriority()
        {
            foreach (var scanItem in List_Model)
            {
                scanItem.Index = (scanItem.ScanSheetIndex + 1).ToString();
                FormatterData(scanItem);
            }
        }

        /// <summary>
        /// Queues a snackbar that stays for 5000 ms. Callers pass AlertTypes.Success or
        /// AlertTypes.Error.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        private void OnAdd()
        {
            try
            {
                // At most 32 scan lists.
                if (List_Model.Count >= 32)
                {
                    _ = ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                // The default name is the translated "ScanList" text followed by a number.
                string zoneName = T("ScanList");
                var index = 1;
                // Picks the lowest free suffix for the default name. For example, with "ScanList
                // 1" and "ScanList 3" present, the new list is named "ScanList 2".
                while (index < 32 && List_Model.Any(l => l.ScanListAlias.Equals($"{zoneName} {index}")))
                {
                    index++;
                }
                var itemNew = new NR40_Scan()
                {
                    ScanListAlias = $"{zoneName} {index}",
                };
                itemNew.ScanChannelCount = 1;
                // A new list starts with only the pseudo channel 0 as its member, matching
                // ScanChannelCount = 1.
                itemNew.ScanChannelList = new List<int>() { 0 };
                // Every setting starts at Id 0: Carrier mode, the pseudo channel 0 for both
                // priorities, revert and DesignChannel, look-back 0.5, and dropout delay and TX
                // dwell 0.1.
                itemNew.PriorityCHMode = 0;
                itemNew.PriorityOne = 0;
                itemNew.PriorityTwo = 0;
                itemNew.BackPriority = 0;
                itemNew.DesignChannel = 0;
                itemNew.LookBackTimeA = 0;
                itemNew.LookBackTimeB = 0;
                itemNew.DropoutDelayTime = 0;
                itemNew.TXDwellTime = 0;
                // The new index is one past the current maximum, not the count. This keeps indices
                // unique even when they have gaps.
                itemNew.ScanSheetIndex = (List_Model?.Max(l => l.ScanSheetIndex) ?? 0) + 1;
                // For example, with indices 0, 1 and 2 present, the new list gets ScanSheetIndex 3
                // and shows Index 4.
                itemNew.Index = (itemNew.ScanSheetIndex + 1).ToString();
                // Resolves display names and builds this row's option lists before it is added.
                FormatterData(itemNew);
                List_Model.Add(itemNew);
                SaveConfig();
                StateHasChanged();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Puts the clicked row into edit mode. No other handler here turns edit mode off, so a row
        /// leaves it only when another row is clicked.
        /// </summary>
        private void DoubleClickRow(NR40_Scan item)
        {
            // A row already in edit mode keeps its state, so clicks that bubble up from its own
            // inputs change nothing.
            if (item != null && item.IsEdit)
            {
                return;
            }
            // Only one row is in edit mode at a time.
            var itemTrue = List_Model.FirstOrDefault(l => l.IsEdit);
            if (itemTrue != null)
            {
                itemTrue.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Builds the channel choices used across the page. On any failure it logs the message and
        /// returns what was built so far, which is at least the pseudo channel.
        /// </summary>
        private List<NR40_Channel> GetChannelData()
        {
            // Entry 0 is a pseudo channel that stands for the selected channel. Real channels are
            // shifted up by one below so that 0 stays reserved for it.
            var returnList = new List<NR40_Channel>()
            {
                new NR40_Channel(){ChName=T("DesignatedTransmissionChannel_Selected"),RealChNum=0}
            };
            try
            {
                // If the stored entry is not a List<NR40_Channel>, only the pseudo channel is
                // returned.
                var list = NR40Cps.NR40_Table["NR40_ChannelList"] as List<NR40_Channel>;
                if (list != null)
                {
                    // Works on a deep clone so the +1 shift does not leak into the shared channel
                    // table.
                    var dataList = list.TryDeepClone();
                    dataList.ForEach(l =>
                    {
                        if (l.RealChNum.HasValue)
                        {
                            // A stored channel number n appears on this page as n + 1. The shift
                            // is made on a deep clone, so the shared channel table keeps its own
                            // numbering.
                            l.RealChNum += 1;
                        }
                    });
                    // The pseudo channel comes first, then the stored channels in their stored
                    // order. Option and member lists built from ChannelList follow this order.
                    returnList.AddRange(dataList);
                }
                return returnList;
            }
            catch (Exception e)
            {

                LogsUtil.Error(e.Message);
            }
            return returnList;
        }

        /// <summary>
        /// Slices one page of rows into PageList and resolves every row's names again.
        /// </summary>
        private void PageChanged()
        {
            // Pages are 1-based, so page 2 skips the first 8 rows.
            PageList = List_Model.Skip((this._page - 1) * PageListLen).Take(PageListLen).ToList();
            GetBackAndOneAndTwoPriority();
        }

        private void GetPageLen()
        {
            // A null or empty list gives 0 pages.
            var count = List_Model?.Count ?? 0;
            // Ceiling division: 17 rows with 8 per page give 3 pages.
            pageLength = count / PageListLen;
            var remainder = count % PageListLen;
            if (remainder > 0)
            {
                pageLength += 1;
            }
        }

        public void ValidateAlias(NR40_Scan item)
        {
            // Enforces the same 16-byte GB2312 limit as import on every keystroke, then
            // re-registers the list.
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.ScanListAlias) > 16)
            {
                item.ScanListAlias = CommUtil.SubstringByBytes(item.ScanListAlias, 16);
            }
            SaveConfig();
        }

        /// <summary>
        /// Writes every scan list to a CSV file the user chooses, with a progress dialog and a
        /// snackbar for the result.
        /// </summary>
        private async void OnExport()
        {
            try
            {
                var savedFile = "ScanList_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var dialogFile = await FileService.SaveCsvFile(savedFile);
                var selectedFile = dialogFile;

                // An empty path ends the export before the progress dialog appears.
                if (string.IsNullOrEmpty(selectedFile)) return;
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;
                // Before writing, each row's ScanChannelMembers text is rebuilt from its ids. For
                // example, members {1, 3} with channels named A (1), B (2) and C (3) give "A|C". A
                // row whose ids match no channel keeps its previous text.
                foreach (var model in List_Model)
                {
                    // Member names are joined with "|" in channel-list order. Import splits on the
                    // same character, so a channel name containing "|" would not round-trip.
                    if (model.ScanChannelList != null && ChannelList != null && ChannelList.Any(l => model.ScanChannelList.Any(x => x.Equals(l.RealChNum))))
                    {
                        model.ScanChannelMembers = string.Join("|", ChannelList.Where(l => model.ScanChannelList.Any(x => x.Equals(l.RealChNum))).Select(l => l.ChName));
                    }
                }
                // Translates the CSV headers and leaves the Error column out of a normal export.
                SetCsvFileName();
                // Writes in GB2312, the same encoding used for import and for the 16-byte alias
                // limit.
                var csv = new CSVHelper();
                csv.SetProgress = SetExportProgress;
                // The file is written inside Task.Run; the success message and closing the dialog
                // follow once it completes.
                await Task.Run(async () =>
                {
                    await csv.ExportData<NR40_Scan, ScanMap>(selectedFile, List_Model, CommUtil.GetGB2312Encoding());
                });
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception e)
            {
                // On failure only the message is logged, the dialog is closed and the error
                // snackbar is shown.
                LogsUtil.Error(e.Message);
                progressDlg.Close();
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        private void SetExportProgress(double progressNum)
        {
            // Progress only moves forward, so late or out-of-order callbacks cannot make the bar
            // jump back.
            if (progressDlg.CurrentProgress < progressNum)
            {
                progressDlg.SetProgress(progressNum);
            }
        }

        /// <summary>
        /// Lets the user choose a CSV file and hands it to ImportData inside Task.Run. ImportData
        /// closes the progress dialog and reports its outcome itself; anything that escapes it is
        /// caught here, closes the dialog and is logged.
        /// </summary>
        private async void OnImport()
        {
            try
            {
                var dialogFileName = await FileService.SelectCSVFile();
                var file = dialogFileName;
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();
                // Headers are translated and the Error column is switched off before the file is
                // read, the same setup as for export.
                SetCsvFileName();

                await Task.Run(async () =>
                {
                    await ImportData(file);
                });
            }
            catch (Exception e)
            {
                progressDlg.Close();
                LogsUtil.Error(e.Message);
                await ShowMsgInfo(T("导入失败"), AlertTypes.Success);
            }
        }

        /// <summary>
        /// Reads up to 32 scan lists from CSV and resolves every text column back into ids and
        /// members. It then either replaces List_Model or opens the error modal.
        /// </summary>
        private async Task ImportData(string file)
        {
            // The list is reset first, so rows from an earlier import do not linger if reading
            // fails.
            ImportScanList = new List<NR40_Scan>();
            try
            {
                var csv = new CSVHelper();
                // Reads at most 32 records in GB2312. A read failure shows the exception message
                // through the translator and leaves ImportScanList empty.
                ImportScanList = csv.GetCsvFileData<NR40_Scan, ScanMap>(file, ScanMap.cSVModels, 32, CommUtil.GetGB2312Encoding());
            }
            catch (Exception e)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(e.Message), AlertTypes.Error);
                return;
            }
            // result starts true, and any unresolved field in any row sets it to false. index
            // counts the rows handled and drives both ScanSheetIndex and the progress.
            var index = 0;
            var result = true;
            var listLen = ImportScanList.Count;
            foreach (var scanItem in ImportScanList)
            {
                // Only the first 32 rows become lists, which matches the 32-list cap in OnAdd. The
                // reader is also given 32 as its limit.
                if (index >= 32) break;
                // Rows are numbered 0, 1, 2 and so on in file order, so the imported lists have
                // contiguous indices.
                scanItem.ScanSheetIndex = index;
                scanItem.Index = (index + 1).ToString();

                // Integer percentage of rows processed. With 10 rows, row index 3 gives 30.
                // listLen is never zero here, because the loop body only runs when there are rows.
                var percentValue = (long)(index * 100 / listLen);
                if (progressDlg.CurrentProgress < percentValue)
                {
                    progressDlg.SetProgress(percentValue);
                }
                if (!string.IsNullOrWhiteSpace(scanItem.ScanListAlias))
                {
                    // Aliases are cut to 16 bytes in GB2312, which is the export encoding. That is
                    // 16 ASCII characters or 8 Chinese characters.
                    if (CommUtil.GetGB2312Encoding().GetByteCount(scanItem.ScanListAlias) > 16)
                    {
                        scanItem.ScanListAlias = CommUtil.SubstringByBytes(scanItem.ScanListAlias, 16);
                    }
                }
                //扫描模式
                if (!string.IsNullOrEmpty(scanItem.PriorityCHModeName) && PriorityCHModes.Any(l => l.Name.Equals(scanItem.PriorityCHModeName)))
                {
                    // The mode is matched by display name, and those names are translated text, so
                    // the CSV must use the mode names of the current UI language.
                    scanItem.PriorityCHMode = PriorityCHModes.First(l => l.Name.Equals(scanItem.PriorityCHModeName)).Id;
                }
                else
                {
                    result = false;
                    // Errors accumulate per row, each prefixed with ";", and end up in the Error
                    // column of the downloadable report.
                    scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("ScanMode") + T("DataMismatch");
                }
                //优先级1
                if (!string.IsNullOrEmpty(scanItem.PriorityOneName) && ChannelList != null && ChannelList.Any(l => l.ChName.Equals(scanItem.PriorityOneName)))
                {
                    // Priority 1 is first looked up as a channel name, which gives its shifted
                    // number, and then as the "none" text, which gives 65535. Names are matched
                    // against all channels, not only the row's members.
                    scanItem.PriorityOne = ChannelList.Find(l => l.ChName.Equals(scanItem.PriorityOneName)).RealChNum;
                }
                else if (!string.IsNullOrEmpty(scanItem.PriorityOneName) && PriorityOnes != null && PriorityOnes.Any(l => l.Name.Equals(scanItem.PriorityOneName)))
                {
                    scanItem.PriorityOne = PriorityOnes.Find(l => l.Name.Equals(scanItem.PriorityOneName)).Id;

                }
                else
                {
                    result = false;
                    scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("Priority1") + T("DataMismatch");
                }
                //优先级2
                if (!string.IsNullOrEmpty(scanItem.PriorityTwoName) && ChannelList != null && ChannelList.Any(l => l.ChName.Equals(scanItem.PriorityTwoName)))
                {
                    // Priority 2 resolves the same way and also uses PriorityOnes for the "none"
                    // text.
                    scanItem.PriorityTwo = ChannelList.Find(l => l.ChName.Equals(scanItem.PriorityTwoName)).RealChNum;
                }
                else if (!string.IsNullOrEmpty(scanItem.PriorityTwoName) && PriorityOnes != null && PriorityOnes.Any(l => l.Name.Equals(scanItem.PriorityTwoName)))
                {
                    scanItem.PriorityTwo = PriorityOnes.Find(l => l.Name.Equals(scanItem.PriorityTwoName)).Id;

                }
                else
                {
                    result = false;
                    scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("Priority2") + T("DataMismatch");
                }
                //备用优先
                if (!string.IsNullOrEmpty(scanItem.BackPriorityName) && ChannelList != null && ChannelList.Any(l => l.ChName.Equals(scanItem.BackPriorityName)))
                {
                    // Revert accepts a channel name, or the "last active channel" text from
                    // BackPrioritys, which gives 65535.
                    scanItem.BackPriority = ChannelList.Find(l => l.ChName.Equals(scanItem.BackPriorityName)).RealChNum;
                }
                else if (!string.IsNullOrEmpty(scanItem.BackPriorityName) && BackPrioritys != null && BackPrioritys.Any(l => l.Name.Equals(scanItem.BackPriorityName)))
                {
                    scanItem.BackPriority = BackPrioritys.Find(l => l.Name.Equals(scanItem.BackPriorityName)).Id;

                }
                else
                {
                    result = false;
                    scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("RevertChannel") + T("DataMismatch");
                }
                //回访时间A
                if (!string.IsNullOrEmpty(scanItem.LookBackTimeAName) && LookBackTimeAs != null && LookBackTimeAs.Any(l => l.Id.Equals(scanItem.LookBackTimeAName)))
                {
                    scanItem.LookBackTimeA = LookBackTimeAs.First(l => l.Name.Equals(scanItem.LookBackTimeAName)).Id;
                }
                else
                {
                    double lookBackTimeA;
                    // A numeric string is reformatted with "N1" before lookup, so "1.50" and "1.5"
                    // both match the option named "1.5" and map to Id 10. "N1" uses the current
                    // culture, so the CSV and the option names must share a decimal separator.
                    if (!string.IsNullOrEmpty(scanItem.LookBackTimeAName) && double.TryParse(scanItem.LookBackTimeAName, out lookBackTimeA) && LookBackTimeAs != null && LookBackTimeAs.Any(l => l.Name.Equals(lookBackTimeA.ToString("N1"))))
                    {
                        scanItem.LookBackTimeAName = lookBackTimeA.ToString("N1");
                        scanItem.LookBackTimeA = LookBackTimeAs.First(l => l.Name.Equals(lookBackTimeA.ToString("N1"))).Id;
                    }
                    else
                    {
                        // A value that parses but is not on the 0.5 to 5.0 grid, such as "0.55",
                        // falls through to here and is reported as a mismatch rather than rounded.
                        result = false;
                        scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("LookBackTimeA") + T("DataMismatch");
                    }
                }
                //回访时间B
                if (!string.IsNullOrEmpty(scanItem.LookBackTimeBName) && LookBackTimeBs != null && LookBackTimeBs.Any(l => l.Id.Equals(scanItem.LookBackTimeBName)))
                {
                    scanItem.LookBackTimeB = LookBackTimeBs.First(l => l.Name.Equals(scanItem.LookBackTimeBName)).Id;
                }
                else
                {
                    double lookBackTimeB;
                    // Look-back B uses the same parsing and the same grid as look-back A: "5"
                    // becomes "5.0" and maps to Id 45.
                    if (!string.IsNullOrEmpty(scanItem.LookBackTimeBName) && double.TryParse(scanItem.LookBackTimeBName, out lookBackTimeB) && LookBackTimeBs != null && LookBackTimeBs.Any(l => l.Name.Equals(lookBackTimeB.ToString("N1"))))
                    {
                        scanItem.LookBackTimeBName = lookBackTimeB.ToString("N1");
                        scanItem.LookBackTimeB = LookBackTimeBs.First(l => l.Name.Equals(lookBackTimeB.ToString("N1"))).Id;
                    }
                    else
                    {
                        result = false;
                        scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("LookBackTimeB") + T("DataMismatch");
                    }
                }
                //丢失延迟
                if (!string.IsNullOrEmpty(scanItem.DropoutDelayTimeName) && DropoutDelayTimes != null && DropoutDelayTimes.Any(l => l.Id.Equals(scanItem.DropoutDelayTimeName)))
                {
                    scanItem.DropoutDelayTime = DropoutDelayTimes.First(l => l.Name.Equals(scanItem.DropoutDelayTimeName)).Id;
                }
                else
                {
                    double dropoutDelayTime;
                    // Dropout delay options run from "0.1" to "5.0", so "0.05" or "6" fall to the
                    // error branch. A value like "2" is reformatted to "2.0" and maps to Id 19.
                    if (!string.IsNullOrEmpty(scanItem.DropoutDelayTimeName) && double.TryParse(scanItem.DropoutDelayTimeName, out dropoutDelayTime) && DropoutDelayTimes != null && DropoutDelayTimes.Any(l => l.Name.Equals(dropoutDelayTime.ToString("N1"))))
                    {
                        scanItem.DropoutDelayTimeName = dropoutDelayTime.ToString("N1");
                        scanItem.DropoutDelayTime = DropoutDelayTimes.First(l => l.Name.Equals(dropoutDelayTime.ToString("N1"))).Id;
                    }
                    else
                    {
                        result = false;
                        scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("DropoutDelayTime") + T("DataMismatch");
                    }
                }
                //发送延时
                if (!string.IsNullOrEmpty(scanItem.TXDwellTimeName) && TXDwellTimes != null && TXDwellTimes.Any(l => l.Id.Equals(scanItem.TXDwellTimeName)))
                {
                    scanItem.TXDwellTime = TXDwellTimes.First(l => l.Name.Equals(scanItem.TXDwellTimeName)).Id;
                }
                else
                {
                    double txDwellTime;
                    // TX dwell uses the same 0.1 to 5.0 grid as the dropout delay: "0.3" maps to
                    // Id 2.
                    if (!string.IsNullOrEmpty(scanItem.TXDwellTimeName) && double.TryParse(scanItem.TXDwellTimeName, out txDwellTime) && TXDwellTimes != null && TXDwellTimes.Any(l => l.Name.Equals(txDwellTime.ToString("N1"))))
                    {
                        scanItem.TXDwellTimeName = txDwellTime.ToString("N1");
                        scanItem.TXDwellTime = TXDwellTimes.First(l => l.Name.Equals(txDwellTime.ToString("N1"))).Id;
                    }
                    else
                    {
                        result = false;
                        scanItem.ErrorMsg = scanItem.ErrorMsg + ";" + T("TXDwellTime") + T("DataMismatch");
                    }
                }

                if (!string.IsNullOrEmpty(scanItem.ScanChannelMembers))
                {
                    // Members are separated by "|", the same character export joins them with.
                    var scanChArys = scanItem.ScanChannelMembers.Split("|");
                    // Any member name that matches no channel fails the row, and its ErrorMsg then
                    // ends with the unknown names joined by "|".
                    if (ChannelList != null && scanChArys.Any(IsUnknownChannel))
                    {
                        string hasExcess = string.Join("|", scanChArys.Where(IsMissingChannel));
                        scanItem.ErrorMsg = T("ChannelList") + " 不包含" + hasExcess;
                        result = false;
                    }
                    else if (ChannelList != null)
                    {
                        // Members are taken in channel-list order, not CSV order, and capped at
                        // 128. Because the match is by name, two channels with the same name both
                        // join the list.
                        scanItem.ScanChannelList = ChannelList.Where(l => scanChArys.Any(x => x.Equals(l.ChName))).Select(l => l.RealChNum.Value).Take(128).ToList();
                        scanItem.ScanChannelCount = scanItem.ScanChannelList.Count;
                        // Rebuilds this row's priority and revert option lists from the imported
                        // members, so they match the new channel set.
                        SetPriorityCHAndBackCH(scanItem);
                    }
                }
                else
                {
                    if (ChannelList != null)
                    {
                        // With no members given, the row falls back to the pseudo channel 0 alone.
                        // This is the same single-member default a newly added list gets.
                        scanItem.ScanChannelList = new List<int>() { 0 };
                        scanItem.ScanChannelCount = scanItem.ScanChannelList.Count;
                    }
                }
                index++;
            }
            // The import is all-or-nothing. The live list is replaced only if every row resolved.
            // Otherwise nothing is applied, and the error dialog offers the annotated rows for
            // download.
            if (result)
            {
                // Progress inside the loop stops short of 100, because the last row reports (n −
                // 1)·100/n. With 10 rows that is 90, so 100 is set here.
                progressDlg.SetProgress(100);
                // The imported list object replaces List_Model and SaveConfig publishes it; the
                // previous rows are dropped.
                List_Model = ImportScanList;
                SaveConfig();
                progressDlg.Close();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                // List_Model is left unchanged, and ImportScanList keeps the annotated rows for
                // OnDownErrorList.
                progressDlg.Close();
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }

        private void SetEnum()
        {
            // GetFields without arguments returns public fields only, so the option lists must
            // remain public fields, not properties, to be found below.
            var allFields = GetType().GetFields();
            // Binds each enum column to the field named by FieldName + "s". For example, a column
            // "PriorityCHMode" uses PriorityCHModes, so renaming those fields breaks the link.
            foreach (var item in ScanMap.cSVModels.Where(l => l.IsEnum == true))
            {
                var allItem = item.FieldName + "s";
                if (allFields.Any(l => l.Name.Equals(allItem)))
                {
                    var value = allFields.First(l => l.Name.Equals(allItem)).GetValue(this);
                    if (value != null)
                    {
                        item.EnumList = (List<ComBoboxType>)value;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the static ScanMap.cSVModels before a CSV read or write. IsExport keeps its
        /// last value between calls, and export, import and the error download each call this
        /// first.
        /// </summary>
        private void SetCsvFileName(bool isExportError = false)
        {
            // The Error column is written only for the import error report.
            if (ScanMap.cSVModels.Any(l => l.Name.Equals("Error")))
            {
                ScanMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = isExportError;
            }
            // Each column's header is its Name translated into the current language.
            ScanMap.cSVModels.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
        }

        /// <summary>
        /// Writes ImportScanList, including each row's ErrorMsg, to a CSV file the user chooses,
        /// and closes the error modal on success.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                // Called with true so that the Error column is written.
                SetCsvFileName(true);
                var savedFile = "Scan_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var dialogFile = await FileService.SaveCsvFile(savedFile);
                var selectedFile = dialogFile;
                // Cancelling the file dialog leaves the error modal open.
                if (string.IsNullOrEmpty(selectedFile)) return;
                // GB2312 without a header validation context. The rows keep the ErrorMsg text
                // built during import.
                using (StreamWriter writer = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                {
                    using (CsvWriter csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
                    {
                        // Rows are mapped through ScanMap, the same map that export and import
                        // use.
                        csv.Context.RegisterClassMap<ScanMap>();
                        csv.WriteRecords(ImportScanList);
                        await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    }
                    // The modal closes only after a successful write. On an exception it stays
                    // open and an error snackbar is shown.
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
        /// Hides the error modal. ImportScanList stays as it is, and List_Model still holds the
        /// previous data.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Rebuilds the row's option lists and turns every stored id into its display name. Mode,
        /// priorities and revert fall back to their first option when the id is unknown. The four
        /// times have no fallback: an unknown id keeps its value and gets an empty name, so Id 10
        /// gives "1.5" while Id 99 gives an empty name.
        /// </summary>
        private async Task FormatterData(NR40_Scan item)
        {
            // The option lists must be rebuilt first, because the name lookups below read
            // item.PriorityList and item.BackPriorityList.
            SetPriorityCHAndBackCH(item);
            //扫描模式
            if (item.PriorityCHMode != null && PriorityCHModes != null && PriorityCHModes.Any(l => l.Id.Equals(item.PriorityCHMode)))
            {
                item.PriorityCHModeName = PriorityCHModes.First(l => l.Id.Equals(item.PriorityCHMode)).Name;
            }
            else
            {
                // An unknown scan mode falls back to the first mode, Carrier (Id 0).
                if (PriorityCHModes != null && PriorityCHModes.Count > 0)
                {
                    item.PriorityCHMode = PriorityCHModes.First().Id;
                    item.PriorityCHModeName = PriorityCHModes.First().Name;
                }
            }
            //优先级1
            if (item.PriorityOne != null && item.PriorityList != null && item.PriorityList.Any(l => l.Id.Equals(item.PriorityOne)))
            {
                item.PriorityOneName = item.PriorityList.First(l => l.Id.Equals(item.PriorityOne)).Name;
            }
            else
            {
                // An id not found in the options is replaced by the first option. For priority
                // that is "none" (65535), so a stale channel reference silently becomes "none".
                if (item.PriorityList != null && item.PriorityList.Count > 0)
                {
                    item.PriorityOne = item.PriorityList.First().Id;
                    item.PriorityOneName = item.PriorityList.First().Name;
                }
            }
            //优先级2
            if (item.PriorityTwo != null && item.PriorityList != null && item.PriorityList.Any(l => l.Id.Equals(item.PriorityTwo)))
            {
                item.PriorityTwoName = item.PriorityList.First(l => l.Id.Equals(item.PriorityTwo)).Name;
            }
            else
            {
                if (item.PriorityList != null && item.PriorityList.Count > 0)
                {
                    item.PriorityTwo = item.PriorityList.First().Id;
                    item.PriorityTwoName = item.PriorityList.First().Name;
                }
            }
            //备用优先
            if (item.BackPriority != null && item.BackPriorityList != null && item.BackPriorityList.Any(l => l.Id.Equals(item.BackPriority)))
            {
                item.BackPriorityName = item.BackPriorityList.First(l => l.Id.Equals(item.BackPriority)).Name;
            }
            else
            {
                // Same fallback for revert: an unknown id becomes the "last active channel" entry.
                if (item.BackPriorityList != null && item.BackPriorityList.Count > 0)
                {
                    item.BackPriority = item.BackPriorityList.First().Id;
                    item.BackPriorityName = item.BackPriorityList.First().Name;
                }
            }
            //回访时间A
            item.LookBackTimeAName = item.LookBackTimeA != null && LookBackTimeAs != null && LookBackTimeAs.Any(l => l.Id.Equals(item.LookBackTimeA)) ? LookBackTimeAs.First(l => l.Id.Equals(item.LookBackTimeA)).Name : "";
            //回访时间B
            item.LookBackTimeBName = item.LookBackTimeB != null && LookBackTimeBs != null && LookBackTimeBs.Any(l => l.Id.Equals(item.LookBackTimeB)) ? LookBackTimeBs.First(l => l.Id.Equals(item.LookBackTimeB)).Name : "";
            //丢失延迟
            item.DropoutDelayTimeName = item.DropoutDelayTime != null && DropoutDelayTimes != null && DropoutDelayTimes.Any(l => l.Id.Equals(item.DropoutDelayTime)) ? DropoutDelayTimes.First(l => l.Id.Equals(item.DropoutDelayTime)).Name : "";
            //发送延时
            item.TXDwellTimeName = item.TXDwellTime != null && TXDwellTimes != null && TXDwellTimes.Any(l => l.Id.Equals(item.TXDwellTime)) ? TXDwellTimes.First(l => l.Id.Equals(item.TXDwellTime)).Name : "";
        }

        /// <summary>
        /// Builds the row's PriorityList, DesignChannelList and BackPriorityList from ChannelList,
        /// and sets ScanChannelCount. It contains no await, so although it is async void it
        /// finishes before returning to FormatterData or ImportData. For example, members {0, 2, 5}
        /// give a PriorityList of none, pseudo channel, channel 2 and channel 5, in ChannelList
        /// order, and a count of 3.
        /// </summary>
        private async void SetPriorityCHAndBackCH(NR40_Scan item)
        {
            // Priority options start from a clone of PriorityOnes, so they always begin with
            // "none" (65535). The revert list likewise starts with "last active channel" (65535).
            // DesignChannelList holds only channels.
            var priorityTwos = PriorityOnes.TryDeepClone();
            List<ComBoboxType> priorityOnes = new List<ComBoboxType>();
            var backPrioritys = BackPrioritys.TryDeepClone();
            // Candidates are the row's member channels plus the pseudo channel 0, which is always
            // offered whether or not it is a member.
            var scanChList = ChannelList?.FindAll(l => (item.ScanChannelList != null && item.ScanChannelList.Any(k => k.Equals(l.RealChNum))) || l.RealChNum == 0) ?? new List<NR40_Channel>();
            foreach (var chItem in scanChList)
            {
                priorityTwos.Add(new ComBoboxType { Name = chItem.ChName, Id = chItem.RealChNum });
                priorityOnes.Add(new ComBoboxType { Name = chItem.ChName, Id = chItem.RealChNum });
                backPrioritys.Add(new ComBoboxType { Name = chItem.ChName, Id = chItem.RealChNum });
            }
            // The count here includes channel 0 even when it is not in ScanChannelList. It is
            // overwritten whenever a member list is saved or imported.
            item.ScanChannelCount = scanChList.Count;
            item.DesignChannelList = priorityOnes;
            item.PriorityList = priorityTwos;

            // BackPriorityList feeds the revert cell, and PriorityList feeds both priority cells
            // in RenderScanRow.
            item.BackPriorityList = backPrioritys;
        }
    }
}
