/*
 * Renders an editable table of up to 32 DTMF contacts, keeps it in the shared H1Cps.H1_Table
 * dictionary under "H1_DTMFContactList", and moves it to and from GB2312 CSV files. List_Model is
 * the table's source of truth: row edits, add and delete change it in place and then call
 * SaveConfig, which stores the same list object back into H1_Table. Import parses a file into
 * ImportDTMFList and checks every row's system name against DTMFSystemList. If all rows match,
 * List_Model is replaced; otherwise the error modal opens and can save ImportDTMFList with its
 * error texts. Every CSV path calls SetCsvFileName first, because DTMFListMap.cSVModels is static
 * and keeps its Error-column flag between calls.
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
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.CSVMap.DTMF;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Common;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;

namespace ZentaRo.Pages.H1.AnalogServices.DTMF
{
    /// <summary>
    /// Blazor routes this component to /H1/DTMFList; it has no .razor markup, so BuildRenderTree
    /// below builds the whole page.
    /// </summary>
    [Route("/H1/DTMFList")]
    public class DTMFList : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        /// <summary>
        /// After OnInitializedAsync this is the same list object held in H1Cps.H1_Table, so changes
        /// to its items reach the table even before SaveConfig runs.
        /// </summary>
        public List<H1_DTMFContact> List_Model { get; set; }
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
        /// The current page for PageChanged, counted from 1.
        /// </summary>
        private int _page { get; set; } = 1;

        /// <summary>
        /// Rows per page for PageChanged and GetPageLen; the rendered table virtualizes List_Model
        /// directly rather than PageList.
        /// </summary>
        private int PageListLen = 8;
        public List<H1_DTMFContact> PageList { get; set; }
        private int pageLength { get; set; } = 1; //页数
        /// <summary>
        /// Built in OnInitializedAsync: each Id is the system's position in the stored
        /// H1_DTMFSystemList, and each Name is that system's Alias, not translated.
        /// </summary>
        public List<ComBoboxType> DTMFSystemList { get; set; }

        /// <summary>
        /// Bound to the error modal's Value; ImportData sets it when any row names an unknown DTMF
        /// system, and OnCancel or a successful error download clear it.
        /// </summary>
        private bool dialog { get; set; } = false;
        /// <summary>
        /// Holds the rows of the last import attempt, with their ErrorMsg texts; it outlives a
        /// failed import so OnDownErrorList can write it out.
        /// </summary>
        public List<H1_DTMFContact> ImportDTMFList { get; set; }

        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree, so it is only usable
        /// after the first render.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }

        #region 页面布局
        /// <summary>
        /// Builds a card holding three action buttons (OnAdd, OnExport, OnImport) and the contact
        /// table, then the import-error modal and the progress dialog. The sequence numbers are
        /// fixed literals, which lets Blazor match nodes across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenComponent<MxButton>(4);
                    titleBuilder.AddComponentParameter(5, "Style", "margin-top:10px");
                    titleBuilder.AddComponentParameter(6, "Color", "primary");
                    titleBuilder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    titleBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(9, T("Add"))));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(11);
                    titleBuilder.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddComponentParameter(13, "Color", "primary");
                    titleBuilder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                    titleBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(16, T("导出"))));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(18);
                    titleBuilder.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddComponentParameter(20, "Color", "primary");
                    titleBuilder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                    titleBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(23, T("导入"))));
                    titleBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();

                cardBuilder.OpenComponent<MxCardText>(25);
                cardBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(27);
                    textBuilder.AddComponentParameter(28, "FixedHeader", true);
                    textBuilder.AddComponentParameter(29, "Class", "cpstable1");
                    textBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(tableBuilder =>
                    {
                        tableBuilder.OpenElement(31, "thead");
                        tableBuilder.OpenElement(32, "tr");
                        tableBuilder.OpenElement(33, "th");
                        tableBuilder.AddContent(34, T("Index"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(36, "th");
                        tableBuilder.AddAttribute(37, "class", "text-left");
                        tableBuilder.AddContent(38, T("CallAlias"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(40, "th");
                        tableBuilder.AddAttribute(41, "class", "text-left");
                        tableBuilder.AddContent(42, T("DTMFSystem"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(44, "th");
                        tableBuilder.AddAttribute(45, "class", "text-left");
                        tableBuilder.AddContent(46, T("AutodialMemory"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(48, "th");
                        tableBuilder.AddAttribute(49, "class", "text-center");
                        tableBuilder.AddContent(50, T("Operation"));
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(52, "tbody");
                        // Virtualize renders only the visible rows of List_Model; SpacerElement
                        // "tr" keeps its spacer nodes valid inside the tbody.
                        tableBuilder.OpenComponent<Virtualize<H1_DTMFContact>>(53);
                        tableBuilder.AddComponentParameter(54, "Items", List_Model);
                        tableBuilder.AddComponentParameter(55, "ItemSize", 10f);
                        tableBuilder.AddComponentParameter(56, "OverscanCount", 10);
                        tableBuilder.AddComponentParameter(57, "SpacerElement", "tr");
                        tableBuilder.AddComponentParameter(58, "ChildContent", (RenderFragment<H1_DTMFContact>)(context => rowBuilder => BuildRow(rowBuilder, context)));
                        tableBuilder.CloseComponent();
                        tableBuilder.CloseElement();
                    }));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(117);
            builder.AddComponentParameter(118, "Title", T("Error"));
            builder.AddComponentParameter(119, "Persistent", true);
            // Save downloads the error CSV and Cancel just closes; ValueChanged copies the modal's
            // own close back into dialog, so the next render does not reopen it.
            builder.AddComponentParameter(120, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddComponentParameter(121, "CancelText", T("Cancel"));
            builder.AddComponentParameter(122, "SaveText", T("Download"));
            builder.AddComponentParameter(123, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(124, "MaxWidth", (StringNumber)400);
            builder.AddComponentParameter(125, "Value", dialog);
            builder.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(127, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(128, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(130);
            // Stores the rendered ProgressDlg instance so export and import can show progress and
            // close it.
            builder.AddComponentReferenceCapture(131, dlg => progressDlg = (ProgressDlg)dlg);
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws one table row, either as plain text or, when context.IsEdit is set, as inputs
        /// bound straight to that contact's properties.
        /// </summary>
        private void BuildRow(RenderTreeBuilder rowBuilder, H1_DTMFContact context)
        {
            rowBuilder.OpenElement(59, "tr");
            rowBuilder.AddAttribute(60, "id", "row-" + context.DTMFContactDataSheetIndex.ToString());
            // A single click anywhere on the row calls DoubleClickRow, which puts this row into
            // edit mode and takes it out of any other row.
            rowBuilder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Keyed by sheet index; DeleteItem renumbers the indices, so the remaining rows get
            // new keys after a delete.
            rowBuilder.SetKey(context.DTMFContactDataSheetIndex);

            rowBuilder.OpenElement(62, "td");
            rowBuilder.AddAttribute(63, "style", "left: 0px;");
            rowBuilder.AddContent(64, context.Index);
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(66, "td");
            if (!context.IsEdit)
            {
                rowBuilder.AddContent(67, context.DTMFContactAlias);
            }
            else
            {
                rowBuilder.OpenComponent<MxInput<string>>(68);
                // ValidateAlias reads context.DTMFContactAlias, which ValueChanged below keeps
                // current, cuts it to 16 GB2312 bytes and saves.
                rowBuilder.AddComponentParameter(69, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                rowBuilder.AddComponentParameter(70, "Label", "");
                rowBuilder.AddComponentParameter(71, "Type", "string");
                rowBuilder.AddComponentParameter(72, "Dense", true);
                rowBuilder.AddComponentParameter(73, "SingleLine", true);
                rowBuilder.AddComponentParameter(74, "Outlined", true);
                rowBuilder.AddComponentParameter(75, "Style", "max-width:200px;min-width:150px;");
                rowBuilder.AddComponentParameter(76, "Value", context.DTMFContactAlias);
                rowBuilder.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.DTMFContactAlias = value));
                rowBuilder.AddComponentParameter(78, "ValueExpression", (Expression<Func<string>>)(() => context.DTMFContactAlias));
                rowBuilder.CloseComponent();
            }
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(80, "td");
            if (!context.IsEdit)
            {
                rowBuilder.AddContent(81, context.DtmfSystemName);
            }
            else
            {
                rowBuilder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(82);
                rowBuilder.AddComponentParameter(83, "Items", (IList<ComBoboxType>)DTMFSystemList);
                rowBuilder.AddComponentParameter(84, "Outlined", true);
                rowBuilder.AddComponentParameter(85, "Style", "max-width:200px;min-width:150px;");
                rowBuilder.AddComponentParameter(86, "Label", "");
                // The dropdown shows each system name through T for display, while DtmfSystemName
                // keeps the raw Name taken from DTMFSystemList.
                rowBuilder.AddComponentParameter(87, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                rowBuilder.AddComponentParameter(88, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                // DtmfSystem is bound by ValueChanged; OnChange only refreshes the name that the
                // read-only cell shows.
                rowBuilder.AddComponentParameter(89, "OnChange", EventCallback.Factory.Create<int?>(this, () => DtmfSystemOnChange(context)));
                rowBuilder.AddComponentParameter(90, "Value", context.DtmfSystem);
                rowBuilder.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.DtmfSystem = value));
                rowBuilder.AddComponentParameter(92, "ValueExpression", (Expression<Func<int?>>)(() => context.DtmfSystem));
                rowBuilder.CloseComponent();
            }
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(94, "td");
            if (!context.IsEdit)
            {
                rowBuilder.AddContent(95, context.DTMFContactCode);
            }
            else
            {
                rowBuilder.OpenComponent<MxInput<string>>(96);
                // ValidateInput keeps the autodial code to at most 24 characters and saves.
                rowBuilder.AddComponentParameter(97, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateInput(context)));
                rowBuilder.AddComponentParameter(98, "Label", "");
                rowBuilder.AddComponentParameter(99, "Type", "string");
                rowBuilder.AddComponentParameter(100, "Dense", true);
                rowBuilder.AddComponentParameter(101, "SingleLine", true);
                rowBuilder.AddComponentParameter(102, "Outlined", true);
                rowBuilder.AddComponentParameter(103, "Style", "max-width:200px;min-width:200px;");
                rowBuilder.AddComponentParameter(104, "Value", context.DTMFContactCode);
                rowBuilder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.DTMFContactCode = value));
                rowBuilder.AddComponentParameter(106, "ValueExpression", (Expression<Func<string>>)(() => context.DTMFContactCode));
                rowBuilder.CloseComponent();
            }
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(108, "td");
            rowBuilder.AddAttribute(109, "class", "text-center");
            rowBuilder.AddAttribute(110, "style", "right: 0px;");
            // The delete icon is only drawn for a sheet index above 0. The first row (index 0)
            // therefore cannot be deleted from the table, and a null index hides the icon too.
            if (context.DTMFContactDataSheetIndex.HasValue && context.DTMFContactDataSheetIndex > 0)
            {
                rowBuilder.OpenComponent<MxIcon>(111);
                rowBuilder.AddComponentParameter(112, "Small", true);
                rowBuilder.AddComponentParameter(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                rowBuilder.AddAttribute(114, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(115, "iconfont mx-delete")));
                rowBuilder.CloseComponent();
            }
            rowBuilder.CloseElement();
            rowBuilder.CloseElement();
        }
        #endregion

        /// <summary>
        /// Loads the contacts from the shared table. If there are none, a single default contact is
        /// made with alias "&lt;Contact&gt; 0", system 0 and sheet index 0; that default is only
        /// stored once SaveConfig runs.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            List<H1_DTMFContact> list = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_DTMFContactList"))
            {
                list = H1Cps.H1_Table["H1_DTMFContactList"] as List<H1_DTMFContact>;
            }

            if (list != null && list.Count > 0) { List_Model = list; }
            else { List_Model = new() { new H1_DTMFContact { DTMFContactAlias = T(nameof(Common.CommonAlias.Contact)) + " 0", DtmfSystem = 0, DTMFContactDataSheetIndex = 0 } }; }

            // Each system's Id is its loop position, so for three systems the ids are 0, 1 and 2,
            // and DtmfSystem values refer to that order.
            DTMFSystemList = new List<ComBoboxType>();
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_DTMFSystemList"))
            {
                var tmplist = H1Cps.H1_Table["H1_DTMFSystemList"] as List<H1_DTMFSystem>;
                if (tmplist != null)
                {
                    for (int i = 0; i < tmplist.Count; i++)
                    {
                        DTMFSystemList.Add(new ComBoboxType() { Name = tmplist[i].Alias, Id = i });
                    }
                }
            }

            List_Model.ForEach(l =>
            {
                // Index is the 1-based display number: sheet index 4 shows as "5". A null sheet
                // index gives an empty string.
                l.Index = (l.DTMFContactDataSheetIndex + 1).ToString();
                // The name is looked up by matching Id; a DtmfSystem with no matching entry shows
                // an empty name.
                l.DtmfSystemName = DTMFSystemList != null && DTMFSystemList.Any(k => k.Id.Equals(l.DtmfSystem)) ? DTMFSystemList.First(k => k.Id.Equals(l.DtmfSystem)).Name : "";
            });

            return base.OnInitializedAsync();
        }

        #region H1参数
        private void OnAdd()
        {
            try
            {
                // Caps the list at 32 contacts, the same limit that ImportData uses.
                if (List_Model.Count >= 32)
                {
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                var dtmfContactName = T(nameof(Common.CommonAlias.Contact));
                int index = 1;
                // Finds the lowest unused alias number from 1 upward. With "<Contact> 1" and
                // "<Contact> 2" present, index ends at 3; the loop stops at 32 at most.
                while (index < 32 && List_Model.Any(l => l.DTMFContactAlias.Equals($"{dtmfContactName} {index}")))
                {
                    index++;
                }


                // The new row gets the first system's Id (0 when no systems are loaded) and a
                // sheet index one above the current maximum, e.g. indices 0, 1, 2 give 3, shown as
                // "4".
                var item = new H1_DTMFContact
                {
                    DTMFContactAlias = $"{dtmfContactName} {index}",
                    DtmfSystem = DTMFSystemList != null && DTMFSystemList.Any() ? DTMFSystemList.First().Id : 0,
                    DTMFContactDataSheetIndex = List_Model.Max(l => l.DTMFContactDataSheetIndex) + 1,
                };
                item.Index = (item.DTMFContactDataSheetIndex + 1).ToString();
                item.DtmfSystemName = DTMFSystemList != null && DTMFSystemList.Any(k => k.Id.Equals(item.DtmfSystem)) ? DTMFSystemList.First(k => k.Id.Equals(item.DtmfSystem)).Name : "";
                List_Model.Add(item);
                SaveConfig();
                StateHasChanged();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Does nothing when only one contact is left. Otherwise it removes the row and renumbers
        /// every remaining row to its list position, so the sheet indices stay 0..n-1. Removing the
        /// middle of 0, 1, 2 leaves 0, 1, shown as "1", "2".
        /// </summary>
        private async Task DeleteItem(H1_DTMFContact item)
        {
            if (List_Model.Count != 1)
            {
                List_Model.Remove(item);
                for (int i = 0; i < List_Model.Count; i++)
                {
                    var r = List_Model[i];
                    r.DTMFContactDataSheetIndex = i;
                    r.Index = (i + 1).ToString();
                }
                SaveConfig();
                await InvokeAsync(StateHasChanged);
            }
        }

        private void DoubleClickRow(H1_DTMFContact? item)
        {
            // Clicking a row that is already being edited does nothing.
            if (item != null && item.IsEdit) { return; }
            // Only one row is in edit mode at a time: the row that was editing is closed before
            // the clicked row opens.
            var editItem = List_Model.FirstOrDefault(l => l.IsEdit);
            if (editItem != null)
            {
                editItem.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Byte length is measured in GB2312, where a Chinese character takes 2 bytes and ASCII
        /// takes 1. The limit of 16 therefore allows 8 Chinese characters or 16 ASCII ones.
        /// SaveConfig runs on every input event.
        /// </summary>
        public void ValidateAlias(H1_DTMFContact item)
        {
            if (GetGB2312Encoding().GetByteCount(item.DTMFContactAlias) > 16)
            {
                item.DTMFContactAlias = CommUtil.SubstringByBytes(item.DTMFContactAlias, 16);
            }
            SaveConfig();
        }

        /// <summary>
        /// The limit here is 24 characters, not bytes, unlike the alias check.
        /// </summary>
        public void ValidateInput(H1_DTMFContact item)
        {
            if (item.DTMFContactCode.Length > 24)
            {
                item.DTMFContactCode = item.DTMFContactCode.Substring(0, 24);
            }
            SaveConfig();
        }

        /// <summary>
        /// Copies the selected system's Name into DtmfSystemName. When the new value is null or
        /// matches no entry, the old name stays.
        /// </summary>
        private async void DtmfSystemOnChange(H1_DTMFContact item)
        {
            if (item.DtmfSystem.HasValue && DTMFSystemList != null && DTMFSystemList.Any(l => l.Id.Equals(item.DtmfSystem)))
            {
                item.DtmfSystemName = DTMFSystemList.First(l => l.Id.Equals(item.DtmfSystem)).Name;
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <returns></returns>
        private bool SaveConfig()
        {
            try
            {
                // Returns false when there is no shared table. Otherwise the key is removed and
                // added again, which stores a reference to List_Model rather than a copy.
                // Exceptions are logged and reported as false; callers in this class ignore the
                // result.
                if (H1Cps.H1_Table == null) { return false; }

                if (H1Cps.H1_Table.ContainsKey("H1_DTMFContactList"))
                {
                    H1Cps.H1_Table.Remove("H1_DTMFContactList");
                }
                H1Cps.H1_Table.Add("H1_DTMFContactList", List_Model);

                return true;
            }
            catch (Exception ex) { LogsUtil.Info(ex.ToString()); return false; }
        }
        #endregion

        #region 导出
        private async void OnExport()
        {
            try
            {
                // The file name carries the local date and time to the second, in yyyyMMdd_HHmmss
                // form.
                var fileName = "DTMFList_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                // A null or empty path means the user cancelled the save dialog, and nothing is
                // written.
                if (String.IsNullOrEmpty(selectedFile)) { return; }

                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                var properties = typeof(H1_DTMFContact).GetProperties();

                // Called with no argument, so the Error column is marked not to export and every
                // header is set to its translated name before writing.
                SetCsvFileName();
                var csv = new CSVHelper();
                csv.SetProgress = SetExportProgress;
                // The export runs on a pool thread with SetExportProgress as the progress
                // callback; GB2312 is also the encoding used when reading imports back.
                await Task.Run(async () => { await csv.ExportData<H1_DTMFContact, DTMFListMap>(selectedFile, List_Model, GetGB2312Encoding()); });

                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception ex) { progressDlg.Close(); LogsUtil.Error(ex.Message); await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error); }
        }

        /// <summary>
        /// 设置导出CSV进度
        /// </summary>
        /// <param name="progressNum"></param>
        private void SetExportProgress(double progressNum)
        {
            // Progress only moves forward: a callback value at or below the current progress is
            // ignored.
            if (progressDlg.CurrentProgress < progressNum)
                progressDlg.SetProgress(progressNum);
        }
        #endregion

        #region 导入
        /// <summary>
        /// Lets the user pick a CSV and runs ImportData on a pool thread. The progress dialog is
        /// closed here once ImportData returns, whatever its outcome.
        /// </summary>
        private async void OnImport()
        {
            try
            {
                var file = await FileService.SelectCSVFile();
                if (String.IsNullOrEmpty(file)) { return; }

                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                SetCsvFileName();
                await Task.Run(async () => { await ImportData(file); });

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
        /// 导入数据
        /// </summary>
        /// <returns></returns>
        private async Task ImportData(string file)
        {
            ImportDTMFList = new();

            try
            {
                var csv = new CSVHelper();
                // Passes the static column models, a row limit of 32 and GB2312 to the parser. If
                // parsing throws, the exception message is passed through T and shown, and
                // List_Model stays as it was.
                ImportDTMFList = csv.GetCsvFileData<H1_DTMFContact, DTMFListMap>(file, DTMFListMap.cSVModels, 32, GetGB2312Encoding());
            }
            catch (Exception ex) { progressDlg.Close(); await ShowMsgInfo(T(ex.Message), AlertTypes.Error); return; }

            int index = 0;
            bool flag = true;
            var importDTMFListCount = ImportDTMFList.Count;
            var properties = typeof(H1_DTMFContact).GetProperties();
            foreach (var DtmfItem in ImportDTMFList)
            {
                // Only the first 32 rows are used, and each row's sheet index and display number
                // are reset to its position in the file.
                if (index >= 32) { break; }

                DtmfItem.DTMFContactDataSheetIndex = index;
                DtmfItem.Index = (index + 1).ToString();
                // Integer progress: with 4 rows the bar is set to 0, 25, 50 and 75, and it reaches
                // 100 only on success. An empty result never enters the loop, so there is no
                // division by zero.
                var progress = index * 100 / importDTMFListCount;
                if (progressDlg.CurrentProgress < progress)
                {
                    progressDlg.SetProgress(progress);
                }
                index++;

                if (!String.IsNullOrWhiteSpace(DtmfItem.DTMFContactAlias))
                {
                    DtmfItem.DTMFContactAlias = DtmfItem.DTMFContactAlias;
                    // Same 16-byte GB2312 alias limit as ValidateAlias.
                    if (GetGB2312Encoding().GetByteCount(DtmfItem.DTMFContactAlias) > 16)
                    {
                        DtmfItem.DTMFContactAlias = CommUtil.SubstringByBytes(DtmfItem.DTMFContactAlias, 16);
                    }
                }

                // The imported system name must equal a DTMFSystemList Name exactly; the names are
                // raw aliases, not translated text. A match sets DtmfSystem to that entry's Id,
                // and an empty name leaves DtmfSystem as parsed.
                if (DTMFSystemList != null && !String.IsNullOrEmpty(DtmfItem.DtmfSystemName) && DTMFSystemList.Any(l => l.Name.Equals(DtmfItem.DtmfSystemName)))
                {
                    DtmfItem.DtmfSystem = DTMFSystemList.Find(l => l.Name.Equals(DtmfItem.DtmfSystemName)).Id;
                }
                else if (!String.IsNullOrEmpty(DtmfItem.DtmfSystemName))
                {
                    // Any unmatched system name blocks the whole import, and an error text
                    // starting with ";" is added to the row.
                    flag = false;
                    DtmfItem.ErrorMsg += $";{T("DTMFSystem")} {T("DataMismatch")}";
                }

                if (!String.IsNullOrEmpty(DtmfItem.DTMFContactCode))
                {
                    // Same 24-character limit as ValidateInput.
                    if (DtmfItem.DTMFContactCode.Length > 24)
                    {
                        DtmfItem.DTMFContactCode = DtmfItem.DTMFContactCode.Substring(0, 24);
                    }
                    else
                    {
                        DtmfItem.DTMFContactCode = DtmfItem.DTMFContactCode;
                    }
                }

                // Every text appended above starts with ";", so Substring(1) drops the first
                // separator: ";X Y" becomes "X Y".
                DtmfItem.ErrorMsg = !String.IsNullOrWhiteSpace(DtmfItem.ErrorMsg) ? DtmfItem.ErrorMsg.Substring(1) : "";
            }

            // On a clean import with at least one row, the imported list replaces List_Model and
            // is saved. Because this runs off the UI thread, StateHasChanged goes through
            // InvokeAsync.
            if (flag && ImportDTMFList.Count > 0)
            {
                progressDlg.SetProgress(100);
                List_Model = ImportDTMFList;
                SaveConfig();
                progressDlg.Close();
                await InvokeAsync(StateHasChanged);

                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else if (!flag)
            {
                // With a mismatch, List_Model is left unchanged and the error modal opens;
                // ImportDTMFList keeps the rows and their messages for download.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                // A file with no rows would empty the list, so it is refused and the list stays.
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
        }
        #endregion

        #region 错误导出
        /// <summary>
        /// Sets whether the Error column is exported and gives every column its translated header.
        /// cSVModels is static, so the flag stays set until the next call changes it.
        /// </summary>
        private void SetCsvFileName(bool isExportError = false)
        {
            if (DTMFListMap.cSVModels.Any(l => l.Name.Equals("Error")))
            {
                DTMFListMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = isExportError;
            }

            DTMFListMap.cSVModels.ForEach(l => l.ExportName = T(l.Name));
        }

        private async void OnDownErrorList()
        {
            try
            {
                // Marks the Error column for export so the ErrorMsg texts from ImportData appear
                // in the file.
                SetCsvFileName(true);
                var fileName = "DTMFList_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                // Cancelling the save dialog returns early, so the error modal stays open.
                if (String.IsNullOrEmpty(selectedFile)) { return; }
                using var writer = new StreamWriter(selectedFile, false, GetGB2312Encoding());
                // CsvHelper writes ImportDTMFList with DTMFListMap under the invariant culture.
                // The last argument false means the writer does not leave the stream open, and
                // both are disposed when the method ends.
                using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);
                csv.Context.RegisterClassMap<DTMFListMap>();
                csv.WriteRecords(ImportDTMFList);
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);

                // The modal closes only after the file has been written; a write error shows a
                // message and leaves it open.
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception) { await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error); }
        }

        private void OnCancel()
        {
            // Closing without download keeps List_Model as it was; ImportDTMFList stays until the
            // next import.
            dialog = false;
            StateHasChanged();
        }
        #endregion

        private void PageChanged()
        {
            // With _page 2 and 8 rows per page, it skips 8 rows and takes rows 9 to 16; a short
            // last page returns fewer.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }

        private void GetPageLen()
        {
            var rowcount = List_Model?.Count ?? 0;//总条数
            // Rounds up: 17 rows give 17 / 8 = 2 with remainder 1, so pageLength is 3. A null or
            // empty list gives 0.
            pageLength = rowcount / PageListLen;//求页数和余数
            if (rowcount % PageListLen > 0)//判断余数大于0时页数加1
            {
                pageLength++;
            }
        }

        #region 编码格式转换
        /// <summary>
        /// 按字节对字符串进行截取(以 GB2312 编码解析)
        /// </summary>
        /// <param name="value">原始字符串</param>
        /// <param name="byteLength">要截取的字节数</param>
        /// <returns>截取后的字符串</returns>
        public string SubstringByBytes(string value, int byteLength)
        {
            // An empty input or a non-positive length gives an empty string, and a value that
            // already fits is returned unchanged. Otherwise it walks the GB2312 bytes, treating a
            // byte of 0x80 or more as the first of a 2-byte character. It stops before the first
            // character that would pass the limit, so no character is split. Example "ab中" with
            // limit 3: a gives 1 and b gives 2; 中 would make 4, so the result is "ab".
            var gb2312 = GetGB2312Encoding();

            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }

            // 获取原始字符串的字节数组
            var bytes = gb2312.GetBytes(value);

            // 确保截取的长度不超过字节数组的长度
            if (bytes.Length <= byteLength)
            {
                return value;
            }

            // 逐字符检查累计字节数
            int accumulatedBytes = 0;
            // Despite its name this counts bytes of whole characters kept, and it is used as the
            // byte length in the final GetString call.
            int charCount = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // 如果当前字符是中文字符（GB2312 编码中文字符占 2 字节，首字节不小于 0x80）
                int charBytes = bytes[i] >= 0x80 ? 2 : 1;
                accumulatedBytes += charBytes;

                if (accumulatedBytes > byteLength)
                {
                    break; // 超过指定的字节数则停止
                }

                charCount += charBytes; // 累计完整字符的字节数
                // Skips the second byte of a 2-byte character so it is not read as a character of
                // its own.
                i += charBytes - 1;
            }

            // 根据累计的字节数重新解码成字符串
            return gb2312.GetString(bytes, 0, charCount);
        }


        /// <summary>
        /// 获取GB2312编码格式
        /// </summary>
        /// <returns></returns>
        public Encoding GetGB2312Encoding()
        {
            // .NET Core has no built-in GB2312 code page, so the code-pages provider must be
            // registered before GetEncoding. It is registered again on every call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            return Encoding.GetEncoding("GB2312");
        }
        #endregion

        /// <summary>
        /// Shows the message as a snackbar for 5000 milliseconds.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type) => PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
}
