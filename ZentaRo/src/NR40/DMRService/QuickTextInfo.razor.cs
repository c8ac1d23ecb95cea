/*
 * A Blazor page that lets the user edit a list of quick text messages, with at most 25 entries.
 * The page builds its UI by hand: a card with Add, Export and Import buttons, a virtualized table
 * of rows, an error modal and a progress dialog. The list lives in the shared NR40Cps.NR40_Table
 * under "NR40_QuickTextList". OnInitializedAsync reads it, and each edit calls SaveConfig to store
 * List_Model back under that key. Each text is cut to 128 bytes in the GB2312 encoding when typed
 * or imported. CSV export and import use QuickTextMap, whose column headers SetCsvFileName
 * localizes before each use.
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
using ZentaRo.Model.Spec.NR40;
using ZentaRo.Model.Spec.NR40.CSVMap.QuickText;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Linq.Expressions;

namespace ZentaRo.Pages.NR40.DMRService
{
    /// <summary>
    /// Routed page; each edit acts on the shared list straight away, with no separate save step.
    /// </summary>
    [Route("/NR40/QuickTextInfo")]
    public class QuickTextInfo : ProComponentBase
    {
        [Inject] UtilService UtilSer { get; set; }
        /// <summary>
        /// 用于文件下载的接口服务
        /// </summary>
        [Inject] AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// Shows the success and error snackbars through ShowMsgInfo.
        /// </summary>
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        IDispatchService<Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }


        /// <summary>
        /// Current page (1-based), page size and page count, read by PageChanged and GetPageLen;
        /// the table itself renders List_Model through Virtualize rather than PageList.
        /// </summary>
        private int _page { get; set; } = 1;
        private int PageListLen = 8;
        private int pageLength { get; set; } = 1;
        /// <summary>
        /// After initialization this is the list object held in NR40_Table. Editing its rows in
        /// place therefore changes the stored data as well.
        /// </summary>
        public List<NR40_QuickText> List_Model { get; set; }
        public List<NR40_QuickText> PageList { get; set; }

        /// <summary>
        /// 从CSV文件导入的数据列表
        /// </summary>
        public List<NR40_QuickText> ImportQuickTextList { get; set; }

        /// <summary>
        /// Bound two-way to the error modal's Value; setting it true opens the modal.
        /// </summary>
        private bool dialog { get; set; }

        /// <summary>
        /// Set by the component reference capture during the first render, so it is only usable
        /// from event handlers after that render.
        /// </summary>
        ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// Render tree written by hand; the sequence numbers are fixed literals per source position
        /// so Blazor can diff consistently, and BuildRow uses its own range 51–80.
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
                    title.AddComponentParameter(5, "Style", "margin-top:10px");
                    title.AddComponentParameter(6, "Color", "primary");
                    // Each button binds to a handler on this component, so the page re-renders
                    // after the handler runs.
                    title.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    title.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, T("Add"))));
                    title.CloseComponent();
                    title.AddMarkupContent(10, "\n");
                    title.OpenComponent<MxButton>(11);
                    title.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                    title.AddComponentParameter(13, "Color", "primary");
                    title.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                    title.AddAttribute(15, "ChildContent", (RenderFragment)(b => b.AddContent(16, T("导出"))));
                    title.CloseComponent();
                    title.AddMarkupContent(17, "\n");
                    title.OpenComponent<MxButton>(18);
                    title.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                    title.AddComponentParameter(20, "Color", "primary");
                    title.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                    title.AddAttribute(22, "ChildContent", (RenderFragment)(b => b.AddContent(23, T("导入"))));
                    title.CloseComponent();
                }));
                card.CloseComponent();
                card.AddMarkupContent(24, "\n");
                card.OpenComponent<MxCardText>(25);
                card.AddAttribute(26, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MsTable>(27);
                    text.AddComponentParameter(28, "FixedHeader", true);
                    text.AddComponentParameter(29, "Class", "cpstable1");
                    text.AddAttribute(30, "ChildContent", (RenderFragment)(table =>
                    {
                        table.OpenElement(31, "thead");
                        table.OpenElement(32, "tr");
                        table.OpenElement(33, "th");
                        table.AddContent(34, T("Index"));
                        table.CloseElement();
                        table.OpenElement(36, "th");
                        table.AddAttribute(37, "class", "text-left");
                        table.AddContent(38, T("QuickText"));
                        table.CloseElement();
                        table.OpenElement(40, "th");
                        table.AddAttribute(41, "class", "text-center");
                        table.AddContent(42, T("Operation"));
                        table.CloseElement();
                        table.CloseElement();
                        table.CloseElement();
                        table.OpenElement(44, "tbody");
                        // Virtualize renders only the visible rows of List_Model. Replacing
                        // List_Model, as an import does, is picked up on the next render.
                        table.OpenComponent<Virtualize<NR40_QuickText>>(45);
                        table.AddComponentParameter(46, "Items", List_Model);
                        table.AddComponentParameter(47, "ItemSize", 10f);
                        table.AddComponentParameter(48, "OverscanCount", 10);
                        // Spacer rows are rendered as tr so the spacers stay valid markup inside
                        // tbody.
                        table.AddComponentParameter(49, "SpacerElement", "tr");
                        // Each item is rendered by BuildRow with the item as its context.
                        table.AddComponentParameter(50, "ChildContent", (RenderFragment<NR40_QuickText>)(context => row => BuildRow(row, context)));
                        table.CloseComponent();
                        table.CloseElement();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(81, "\n");
            // Error modal: Save downloads ImportQuickTextList through OnDownErrorList, Cancel
            // closes it through OnCancel.
            builder.OpenComponent<MxModal>(82);
            builder.AddComponentParameter(83, "Title", T("Error"));
            builder.AddComponentParameter(84, "Persistent", true);
            builder.AddComponentParameter(85, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddComponentParameter(86, "CancelText", T("Cancel"));
            builder.AddComponentParameter(87, "SaveText", T("Download"));
            builder.AddComponentParameter(88, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(89, "MaxWidth", (StringNumber)400);
            builder.AddComponentParameter(90, "Value", dialog);
            builder.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => dialog = value));
            builder.AddAttribute(92, "ChildContent", (RenderFragment)(b => b.AddContent(93, T("ImportErrorMsg"))));
            builder.CloseComponent();
            builder.AddMarkupContent(94, "\n");
            builder.OpenComponent<ProgressDlg>(95);
            // Captures the ProgressDlg instance used by export and import.
            builder.AddComponentReferenceCapture(96, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one table row: index cell, text cell (plain text or an input while editing) and
        /// an operation cell with a delete icon.
        /// </summary>
        private void BuildRow(RenderTreeBuilder row, NR40_QuickText context)
        {
            row.OpenElement(51, "tr");
            row.AddAttribute(52, "id", "row-" + context.DataSheetIndex.ToString());
            // A single click on the row puts it into edit mode through DoubleClickRow.
            row.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Keying by DataSheetIndex lets Blazor match rows across renders; DeleteItem renumbers
            // these keys from 0 afterwards.
            row.SetKey(context.DataSheetIndex);
            row.OpenElement(54, "td");
            row.AddAttribute(55, "style", "left: 0px;");
            row.AddContent(56, context.Index);
            row.CloseElement();
            row.OpenElement(58, "td");
            row.AddAttribute(59, "style", "min-width:150px;max-width:300px");
            // Only the row whose IsEdit is set shows an input; DoubleClickRow keeps that to one
            // row.
            if (!context.IsEdit)
            {
                row.AddContent(60, context.QuickText);
            }
            else
            {
                row.OpenComponent<MxInput<string>>(61);
                // Each keystroke runs ValidateAlias, which truncates the text and saves the list.
                row.AddComponentParameter(62, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                row.AddComponentParameter(63, "Label", "");
                row.AddComponentParameter(64, "Type", "string");
                row.AddComponentParameter(65, "Dense", true);
                row.AddComponentParameter(66, "SingleLine", true);
                row.AddComponentParameter(67, "Outlined", true);
                row.AddComponentParameter(68, "Style", "min-width:150px;");
                row.AddComponentParameter(69, "Value", context.QuickText);
                // Writes the typed value straight into the row object, which is the same object
                // held in the shared table.
                row.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => context.QuickText = value));
                row.AddComponentParameter(71, "ValueExpression", (Expression<Func<string>>)(() => context.QuickText));
                row.CloseComponent();
            }
            row.CloseElement();
            row.OpenElement(73, "td");
            row.AddAttribute(74, "class", "text-center");
            row.AddAttribute(75, "style", "right: 0px;");
            // The row with DataSheetIndex 0 gets no delete icon, so the first text cannot be
            // removed from the UI.
            if (context.DataSheetIndex > 0)
            {
                row.OpenComponent<MxIcon>(76);
                row.AddComponentParameter(77, "Small", true);
                row.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                row.AddAttribute(79, "ChildContent", (RenderFragment)(b => b.AddContent(80, "iconfont mx-delete")));
                row.CloseComponent();
            }
            row.CloseElement();
            row.CloseElement();
        }

        /// <summary>
        /// Loads the list from the shared table, or starts one default row "Message 1" when the
        /// entry is not a List&lt;NR40_QuickText&gt;.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Takes the stored list by reference, not a copy.
            if (NR40Cps.NR40_Table["NR40_QuickTextList"] is List<NR40_QuickText> va)
            {
                List_Model = va;
            }
            else
            {
                List_Model = new List<NR40_QuickText> { new NR40_QuickText { DataSheetIndex = 0, Index = "1", QuickText = $"{T("Message")} 1" }, };
            }
            // Display Index is DataSheetIndex + 1, e.g. sheet index 0 shows "1".
            List_Model.ForEach(l => l.Index = (l.DataSheetIndex + 1).ToString());

            await base.OnInitializedAsync();
        }

        private void OnAdd()
        {
            try
            {
                // 25 is the upper bound kept here and on import; reaching it shows an error and
                // adds nothing.
                if (List_Model.Count >= 25)
                {
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                // The new DataSheetIndex is one more than the current maximum, not the count.
                // After deletes renumber the rows from 0 the two agree. For example, with rows
                // 0..4 the new row gets 5 and shows Index "6". The first text of an empty list
                // gets 0.
                var item = new NR40_QuickText
                {
                    DataSheetIndex = (List_Model?.Max(l => (int?)l.DataSheetIndex) ?? -1) + 1,
                    QuickText = $"{T("Message")} {List_Model.Count + 1}"
                };
                // Index follows the same +1 rule as OnInitializedAsync.
                item.Index = (item.DataSheetIndex + 1).ToString();
                List_Model.Add(item);

                // Stores the updated list under the table key; the new row then appears on the
                // re-render that follows the click.
                SaveConfig();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Inserts a new row after the first item for which Equals(str) is true. When none matches,
        /// FindIndex gives -1, so the row goes in at position 0. The new row gets the current
        /// maximum DataSheetIndex, and the page count and page slice are then recomputed.
        /// </summary>
        private async Task InsertItem(string str)
        {
            try
            {
                int index = List_Model.FindIndex(l => l.Equals(str));
                List_Model.Insert(index + 1, new NR40_QuickText { DataSheetIndex = List_Model?.Max(l => l.DataSheetIndex) ?? 1, QuickText = $"{T("Message")} {List_Model.Count + 1}" });
                GetPageLen();
                PageChanged();
                SaveConfig();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Removes a row, then renumbers the remaining ones so DataSheetIndex runs 0..n-1 and Index
        /// runs "1".."n".
        /// </summary>
        private async Task DeleteItem(NR40_QuickText item)
        {
            // The last remaining row is never removed, so the list stays non-empty.
            if (List_Model.Count == 1)
            {
                return;
            }
            List_Model.Remove(item);
            // For example, deleting the row at 1 from rows 0,1,2 leaves rows 0 and 1, shown as "1"
            // and "2".
            for (int i = 0; i < List_Model.Count; i++)
            {
                var l = List_Model[i];
                l.DataSheetIndex = i;
                l.Index = (i + 1).ToString();
            }

            SaveConfig();
            // InvokeAsync marshals the re-render onto the renderer's context.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Puts one row into edit mode. It returns early if the row is already editing; otherwise
        /// it clears the previous editing row first.
        /// </summary>
        private void DoubleClickRow(NR40_QuickText item)
        {
            if (item is not null && item.IsEdit)
            {
                return;
            }
            // Only one row can be in edit mode, so clearing the first editing row found is enough.
            var row = List_Model.FirstOrDefault(l => l.IsEdit);
            if (row is not null)
            {
                row.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Slices List_Model into page _page of PageListLen rows, e.g. page 2 with size 8 skips 8
        /// and takes rows 8–15.
        /// </summary>
        private void PageChanged()
        {
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }

        /// <summary>
        /// Ceiling division: 17 rows at 8 per page gives 2 full pages plus 1 leftover, so
        /// pageLength becomes 3.
        /// </summary>
        private void GetPageLen()
        {
            pageLength = List_Model.Count / PageListLen;
            if ((List_Model.Count % PageListLen) > 0)
            {
                pageLength++;
            }
        }

        /// <summary>
        /// Limits the text to 128 bytes in GB2312, where a Chinese character usually takes 2 bytes,
        /// then saves.
        /// </summary>
        public void ValidateAlias(NR40_QuickText item)
        {
            var enc = CommUtil.GetGB2312Encoding();
            // Counts bytes, not characters, because the limit is in encoded bytes.
            if (enc.GetByteCount(item.QuickText) > 128)
            {
                item.QuickText = CommUtil.SubstringByBytes(item.QuickText, 128);
            }

            SaveConfig();
        }

        /// <summary>
        /// Replaces the table entry with List_Model by removing and re-adding the key, and returns
        /// false after logging if that throws.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                // Removing first means Add stores the current list whether or not the key already
                // existed.
                NR40Cps.NR40_Table.Remove("NR40_QuickTextList");
                NR40Cps.NR40_Table.Add("NR40_QuickTextList", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Queues a snackbar with the given text and alert type through the injected popup service.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Exports List_Model to a user-chosen CSV file in GB2312, showing progress. As an async
        /// void event handler it catches all its own exceptions and reports them with a snackbar.
        /// </summary>
        private async void OnExport()
        {
            try
            {
                // Default file name carries a timestamp so repeated exports do not collide.
                string saveFile = "QuickText_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                string selectedFile = await FileService.SaveCsvFile(saveFile);

                // A cancelled save dialog gives an empty path and ends the export without showing
                // progress.
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                // Renumbers Index by list position before writing, so the exported numbers match
                // row order.
                for (int i = 0; i < List_Model.Count; i++)
                {
                    var l = List_Model[i];
                    l.Index = (i + 1).ToString();
                }
                // Localizes the column headers and hides the "Error" column before CSVHelper reads
                // the map.
                SetCsvFileName();

                var csv = new CSVHelper();
                csv.SetProgress = SetExportProgress;
                // The write runs on a thread-pool thread; progress comes back through
                // SetExportProgress.
                await Task.Run(async () =>
                {
                    await csv.ExportData<NR40_QuickText, QuickTextMap>(selectedFile, List_Model, CommUtil.GetGB2312Encoding());
                });

                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);

                // The dialog is closed on both the success path and the catch path.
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
        /// Progress only moves forward: with the bar at 40, a report of 30 is ignored.
        /// </summary>
        private void SetExportProgress(double progressNum)
        {
            if (progressDlg.CurrentProgress < progressNum)
            {
                progressDlg.SetProgress(progressNum);
            }
        }

        /// <summary>
        /// Lets the user pick a CSV file and imports it in the background. ImportData reports its
        /// own failures, and this handler catches anything else.
        /// </summary>
        private async void OnImport()
        {

            try
            {
                string file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                // Headers are localized first so the file's header row can be matched against the
                // localized names in QuickTextMap.
                SetCsvFileName();

                // ImportData closes the progress dialog itself on its failure paths; closing it
                // again here covers the success path.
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
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Reads up to 25 records and renumbers them from 0. It truncates over-long texts, then
        /// replaces List_Model and saves.
        /// </summary>
        private async Task ImportData(string file)
        {
            // Reset before reading, so a failed read leaves an empty list for the error download
            // instead of the previous import.
            ImportQuickTextList = new List<NR40_QuickText>();
            try
            {
                CSVHelper csv = new CSVHelper();

                // The returned list replaces the empty one only when the read succeeds.
                ImportQuickTextList = csv.GetCsvFileData<NR40_QuickText, QuickTextMap>(file, QuickTextMap.QuickTextList, 25, CommUtil.GetGB2312Encoding());
            }
            catch (Exception e)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(e.Message), AlertTypes.Error);
                return;
            }

            // An empty file is reported as a failure and leaves List_Model unchanged.
            if (ImportQuickTextList.Count == 0)
            {
                progressDlg.Close();
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
                return;
            }

            int index = 0;
            bool isSuccessful = true;
            int count = ImportQuickTextList.Count;
            foreach (var item in ImportQuickTextList)
            {
                // Renumbering stops at 25 rows, matching the limit in OnAdd.
                if (index >= 25)
                {
                    break;
                }

                // Imported rows get fresh sheet indexes 0..n-1, whatever the file contained.
                item.DataSheetIndex = index;
                item.Index = (index + 1).ToString();

                // Integer percent of rows processed, e.g. with 4 rows it reports 0, 25, 50, 75,
                // and 100 is set after the loop.
                var percent = index * 100 / count;
                if (progressDlg.CurrentProgress < percent)
                {
                    progressDlg.SetProgress(percent);
                }
                index++;

                // 验证数据
                if (!string.IsNullOrWhiteSpace(item.QuickText))
                {

                    item.QuickText = item.QuickText;

                    // 验证快捷短语长度（GB2312编码，128字节）
                    var enc = CommUtil.GetGB2312Encoding();
                    // Same 128-byte GB2312 limit as ValidateAlias; blank texts are kept as they
                    // are.
                    if (enc.GetByteCount(item.QuickText) > 128)
                    {
                        item.QuickText = CommUtil.SubstringByBytes(item.QuickText, 128);
                    }
                }
            }

            if (isSuccessful == true)
            {
                progressDlg.SetProgress(100);
                // List_Model now refers to the imported list, and SaveConfig stores that new
                // reference in the shared table.
                List_Model = ImportQuickTextList;
                SaveConfig();
                // ImportData runs on a thread-pool thread, so the re-render is marshalled with
                // InvokeAsync.
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                // Opens the error modal, whose Download button writes ImportQuickTextList through
                // OnDownErrorList.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Prepares the shared static column list of QuickTextMap: the "Error" column is excluded
        /// from export and every column's ExportName becomes its localized name.
        /// </summary>
        private void SetCsvFileName()
        {
            // The lookup is guarded so the map works whether or not it has an "Error" column.
            if (QuickTextMap.QuickTextList.Any(l => l.Name.Equals("Error")))
            {
                QuickTextMap.QuickTextList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            QuickTextMap.QuickTextList.ForEach(l => l.ExportName = T(l.Name));
        }

        /// <summary>
        /// Writes ImportQuickTextList to a user-chosen CSV file and closes the error modal on
        /// success.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                SetCsvFileName();

                string saveFile = "QuickText_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                string selectedFile = await FileService.SaveCsvFile(saveFile);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                // Overwrites the chosen file (append is false) using the same GB2312 encoding as
                // export and import.
                using (StreamWriter rw = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                using (var csv = new CsvWriter(rw, CultureInfo.InvariantCulture, false))
                {
                    // Registers QuickTextMap so the columns match the ones the import reads.
                    csv.Context.RegisterClassMap<QuickTextMap>();
                    csv.WriteRecords(ImportQuickTextList);
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    // The modal is closed only after a successful write; a failed write leaves it
                    // open and shows an error snackbar.
                    dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Closes the error modal without writing anything.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }
    }
}
