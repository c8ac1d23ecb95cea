/*
 * A Blazor page for viewing and editing the radio's DTMF contact list, which lives in the shared
 * NR40 configuration table. On initialisation it copies that list into List_Model and builds a
 * lookup of DTMF systems. The table shows one row per contact, and double-clicking a row turns its
 * cells into inputs. Every add, delete, edit and successful import writes the list back through
 * SaveConfig. CSV export and import run on a worker task behind a progress dialog. An import that
 * has bad rows opens a modal, from which the rows and their error messages can be saved as a CSV
 * file.
 */
using BlazorComponent;
using CpsHelper.Spec;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40.CSVMap.DTMF;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Drawing;
using System.Globalization;
using System.Linq.Expressions;
using Color = System.Drawing.Color;

namespace ZentaRo.Pages.NR40.AnalogServices.DTMF
{
    /// <summary>
    /// Routed page whose markup is built by hand in BuildRenderTree rather than from a .razor
    /// template.
    /// </summary>
    [Route("/NR40/DTMFList")]
    public class DTMFList : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        private int _page { get; set; } = 1;
        private int PageListLen = 8;

        private int pageLength { get; set; } = 1;

        /// <summary>
        /// The contact list being edited. After initialisation it holds the same list object that
        /// was read from NR40_Table, and SaveConfig puts it back under the same key.
        /// </summary>
        public List<NR40_DTMFContact> List_Model { get; set; }
        public List<NR40_DTMFContact> PageList { get; set; }

        /// <summary>
        /// One choice per DTMF system. Each Id is the system's position in NR40_DTMFSystemList, and
        /// contacts store that Id in DtmfSystem.
        /// </summary>
        public List<ComBoboxType> DTMFSystemList { get; set; }

        /// <summary>
        /// Opens the import-error modal. ImportData sets it, and OnDownErrorList and OnCancel clear
        /// it.
        /// </summary>
        private bool dialog { get; set; }
        /// <summary>
        /// Rows from the last CSV import, kept with their ErrorMsg values so OnDownErrorList can
        /// write them out after a failed import.
        /// </summary>
        public List<NR40_DTMFContact> ImportDTMFList { get; set; }

        /// <summary>
        /// Captured from the rendered ProgressDlg, so it is null until the first render has
        /// finished.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// Builds three parts in order: a card holding the tool buttons and the contact table, the
        /// import-error modal bound to the dialog field, and the progress dialog whose reference is
        /// stored in progressDlg.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardTitle>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
                {
                    AddToolButton(title, "margin-top:10px", OnAdd, "Add");
                    AddToolButton(title, "margin-top:10px;margin-left:20px", OnExport, "导出");
                    AddToolButton(title, "margin-top:10px;margin-left:20px", OnImport, "导入");
                }));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MsTable>(6);
                    text.AddAttribute(7, "FixedHeader", true);
                    text.AddAttribute(8, "Class", "cpstable1");
                    text.AddAttribute(9, "ChildContent", (RenderFragment)(table =>
                    {
                        table.OpenElement(10, "thead");
                        table.OpenElement(11, "tr");
                        AddHeaderCell(table, "Index", null);
                        AddHeaderCell(table, "CallAlias", "text-left");
                        AddHeaderCell(table, "DTMFSystem", "text-left");
                        AddHeaderCell(table, "AutodialMemory", "text-left");
                        AddHeaderCell(table, "Operation", "text-center");
                        table.CloseElement();
                        table.CloseElement();

                        table.OpenElement(12, "tbody");
                        // Rows are virtualised over List_Model. Setting SpacerElement to "tr"
                        // keeps the spacer elements valid inside a tbody.
                        table.OpenComponent<Virtualize<NR40_DTMFContact>>(13);
                        table.AddAttribute(14, "Items", List_Model);
                        table.AddAttribute(15, "ItemSize", 10f);
                        table.AddAttribute(16, "OverscanCount", 10);
                        table.AddAttribute(17, "SpacerElement", "tr");
                        table.AddAttribute(18, "ChildContent", (RenderFragment<NR40_DTMFContact>)RenderContactRow);
                        table.CloseComponent();
                        table.CloseElement();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(19);
            builder.AddAttribute(20, "Title", T("Error"));
            builder.AddAttribute(21, "Persistent", true);
            // Save downloads the failed import rows, and Cancel only closes the modal.
            builder.AddAttribute(22, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddAttribute(23, "CancelText", T("Cancel"));
            builder.AddAttribute(24, "SaveText", T("Download"));
            builder.AddAttribute(25, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddAttribute(26, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(27, "Value", dialog);
            // Keeps the dialog field in step when the modal closes itself.
            builder.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { dialog = value; }));
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(modal => modal.AddContent(30, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(31);
            builder.AddComponentReferenceCapture(32, value => { progressDlg = (ProgressDlg)value; });
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one primary button. Its label is the translation of the given text key, and a
        /// click invokes the given action.
        /// </summary>
        private void AddToolButton(RenderTreeBuilder builder, string style, Action onClick, string text)
        {
            builder.OpenComponent<MxButton>(0);
            builder.AddAttribute(1, "Style", style);
            builder.AddAttribute(2, "Color", "primary");
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, T(text))));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one header cell whose text is the translation of the given key. The class
        /// attribute is only added when cssClass is not null.
        /// </summary>
        private void AddHeaderCell(RenderTreeBuilder builder, string text, string cssClass)
        {
            builder.OpenElement(0, "th");
            if (cssClass != null)
            {
                builder.AddAttribute(1, "class", cssClass);
            }
            builder.AddContent(2, T(text));
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one table row. The alias, system and code cells switch between plain text and
        /// editors depending on IsEdit.
        /// </summary>
        private RenderFragment RenderContactRow(NR40_DTMFContact context) => row =>
        {
            row.OpenElement(0, "tr");
            row.AddAttribute(1, "id", "row-" + context.DTMFContactDataSheetIndex);
            row.AddAttribute(2, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Keys the row by sheet index so the renderer matches rows by contact rather than by
            // position.
            row.SetKey(context.DTMFContactDataSheetIndex);

            row.OpenElement(3, "td");
            row.AddAttribute(4, "style", "left: 0px;");
            row.AddContent(5, context.Index);
            row.CloseElement();

            row.OpenElement(6, "td");
            if (!context.IsEdit)
            {
                row.AddContent(7, context.DTMFContactAlias);
            }
            else
            {
                // Every keystroke calls ValidateAlias, which trims the alias to 16 GB2312 bytes
                // and saves.
                AddTextInput(row, "max-width:200px;min-width:150px;", context.DTMFContactAlias,
                    value => { context.DTMFContactAlias = value; }, () => context.DTMFContactAlias,
                    () => ValidateAlias(context));
            }
            row.CloseElement();

            row.OpenElement(8, "td");
            if (!context.IsEdit)
            {
                row.AddContent(9, context.DtmfSystemName);
            }
            else
            {
                // System picker whose value is the system Id. OnChange refreshes the display name
                // that read-only mode shows.
                row.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(10);
                row.AddAttribute(11, "Items", (IList<ComBoboxType>)DTMFSystemList);
                row.AddAttribute(12, "Outlined", true);
                row.AddAttribute(13, "Style", "max-width:200px;min-width:150px;");
                row.AddAttribute(14, "Label", "");
                row.AddAttribute(15, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                row.AddAttribute(16, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                row.AddAttribute(17, "OnChange", EventCallback.Factory.Create<int?>(this, () => DtmfSystemOnChange(context)));
                row.AddAttribute(18, "Value", context.DtmfSystem);
                row.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { context.DtmfSystem = value; }));
                row.AddAttribute(20, "ValueExpression", (Expression<Func<int?>>)(() => context.DtmfSystem));
                row.CloseComponent();
            }
            row.CloseElement();

            row.OpenElement(21, "td");
            if (!context.IsEdit)
            {
                row.AddContent(22, context.DTMFContactCode);
            }
            else
            {
                // Every keystroke calls ValidateInput, which trims the code to 24 characters and
                // saves.
                AddTextInput(row, "max-width:200px;min-width:200px;", context.DTMFContactCode,
                    value => { context.DTMFContactCode = value; }, () => context.DTMFContactCode,
                    () => ValidateInput(context));
            }
            row.CloseElement();

            row.OpenElement(23, "td");
            row.AddAttribute(24, "class", "text-center");
            row.AddAttribute(25, "style", "right: 0px;");
            // The delete icon is left out for sheet index 0. Deletes renumber from 0, so the first
            // row can never be deleted from the page.
            if (context.DTMFContactDataSheetIndex > 0)
            {
                row.OpenComponent<MxIcon>(26);
                row.AddAttribute(27, "Small", true);
                row.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                row.AddAttribute(29, "ChildContent", (RenderFragment)(icon => icon.AddContent(30, "iconfont mx-delete")));
                row.CloseComponent();
            }
            row.CloseElement();

            row.CloseElement();
        };

        /// <summary>
        /// Renders a bound text input. Value, ValueChanged and ValueExpression together give
        /// two-way binding, and onInput runs the row's validator.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, string style, string value, Action<string> valueChanged,
            Expression<Func<string>> valueExpression, Action onInput)
        {
            builder.OpenComponent<MxInput<string>>(0);
            builder.AddAttribute(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            builder.AddAttribute(2, "Label", "");
            builder.AddAttribute(3, "Type", "string");
            builder.AddAttribute(4, "Dense", true);
            builder.AddAttribute(5, "SingleLine", true);
            builder.AddAttribute(6, "Outlined", true);
            builder.AddAttribute(7, "Style", style);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads the contact and system lists from the shared table. When no contact list is
        /// stored, it starts with one contact at sheet index 0 named with the translated "Contact"
        /// plus " 0".
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            var dtmfList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DTMFContactList"] as List<NR40_DTMFContact>;
            var dtmfSystemList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DTMFSystemList"] as List<NR40_DTMFSystem>;
            if (dtmfList != null)
            {
                List_Model = dtmfList;
            }
            else
            {
                List_Model = new List<NR40_DTMFContact> { new NR40_DTMFContact { DTMFContactAlias = T("Contact") + " 0", DtmfSystem = 0, DTMFContactDataSheetIndex = 0 } };
            }

            DTMFSystemList = new List<ComBoboxType>();
            if (dtmfSystemList != null)
            {
                // A system's Id is its list position, so the third system gets Id 2 and its alias
                // as Name.
                for (int i = 0; i < dtmfSystemList.Count(); i++)
                {
                    DTMFSystemList.Add(new ComBoboxType { Name = dtmfSystemList[i].Alias, Id = i });
                }
            }

            // Index is the 1-based row number shown in the first column. For example, sheet index
            // 4 shows "5". A DtmfSystem with no matching Id shows an empty name.
            List_Model.ForEach(l =>
            {
                l.Index = ((l.DTMFContactDataSheetIndex + 1)).ToString();
                l.DtmfSystemName = (DTMFSystemList != null && DTMFSystemList.Any(k => k.Id.Equals(l.DtmfSystem))) ? DTMFSystemList.First(k => k.Id.Equals(l.DtmfSystem)).Name : "";
            });
            return base.OnInitializedAsync();
        }



        /// <summary>
        /// Adds a contact unless the list already has 32 entries. Any exception is swallowed, so a
        /// failure leaves the page unchanged and silent.
        /// </summary>
        private void OnAdd()
        {
            try
            {
                if (this.List_Model.Count >= 32)
                {
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                var dtmfContactName = T("Contact");
                var index = 1;
                // Finds the lowest free default name. For example, if "Contact 1" and "Contact 2"
                // exist, the new one is "Contact 3". The search stops at 32 even if that name is
                // taken.
                while (index < 32 && this.List_Model.Any(l => l.DTMFContactAlias.Equals($"{dtmfContactName} {index}")))
                {
                    index++;
                }
                NR40_DTMFContact item = new NR40_DTMFContact
                {
                    DTMFContactAlias = $"{dtmfContactName} {index}",
                    DtmfSystem = DTMFSystemList != null && DTMFSystemList.Any() ? DTMFSystemList.First().Id : 0
                };
                // A new contact takes the highest sheet index plus one. Since deletes and imports
                // renumber from 0, this is normally the list count. The first contact of an empty
                // list gets 0.
                item.DTMFContactDataSheetIndex = (this.List_Model.Max(l => l.DTMFContactDataSheetIndex) ?? -1) + 1;
                item.Index = ((item.DTMFContactDataSheetIndex + 1)).ToString();
                item.DtmfSystemName = (DTMFSystemList != null && DTMFSystemList.Any(k => k.Id.Equals(item.DtmfSystem))) ? DTMFSystemList.First(k => k.Id.Equals(item.DtmfSystem)).Name : "";
                this.List_Model.Add(item);
                this.SaveConfig();
                StateHasChanged();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Removes a contact but never the last remaining one, so deleting can't empty the list.
        /// The remaining contacts are then renumbered so sheet indexes run 0, 1, 2, … and shown
        /// indexes run 1, 2, 3, ….
        /// </summary>
        private async Task DeleteItem(NR40_DTMFContact item)
        {
            if (this.List_Model.Count == 1)
            {
                return;
            }
            this.List_Model.Remove(item);
            for (int i = 0; i < this.List_Model.Count; i++)
            {
                this.List_Model[i].DTMFContactDataSheetIndex = i;
                this.List_Model[i].Index = (i + 1).ToString();
            }

            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Clears IsEdit on the row that was being edited before setting it on the clicked row, so
        /// at most one row is in edit mode.
        /// </summary>
        private void DoubleClickRow(NR40_DTMFContact item)
        {
            var editItem = this.List_Model.FirstOrDefault(l => l.IsEdit);
            if (editItem != null)
            {
                editItem.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Trims the alias by GB2312 byte count rather than by characters, because a Chinese
        /// character uses two bytes. CommUtil.SubstringByBytes does the cutting, then the list is
        /// saved.
        /// </summary>
        public void ValidateAlias(NR40_DTMFContact item)
        {
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.DTMFContactAlias) > 16)
            {
                item.DTMFContactAlias = CommUtil.SubstringByBytes(item.DTMFContactAlias, 16);
            }
            SaveConfig();
        }

        /// <summary>
        /// Cuts the DTMF code to its first 24 characters, then saves.
        /// </summary>
        public void ValidateInput(NR40_DTMFContact item)
        {
            if (item.DTMFContactCode.Length > 24)
            {
                item.DTMFContactCode = item.DTMFContactCode.Substring(0, 24);
            }
            SaveConfig();
        }

        /// <summary>
        /// Resolves the display name for the chosen system Id. A null or unknown Id leaves the old
        /// name in place.
        /// </summary>
        async void DtmfSystemOnChange(NR40_DTMFContact item)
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
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_DTMFContactList");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_DTMFContactList", List_Model);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Asks for a target path. Cancelling returns before the progress dialog opens.
        /// </summary>
        private async void OnExport()
        {
            try
            {
                var fileName = "DTMFList_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                this.progressDlg.ProgressTip = T("Exporting");
                this.progressDlg.ShowDlg();
                this.progressDlg.CurrentProgress = 0;
                var _properties = typeof(NR40_DTMFContact).GetProperties();

                // Leaves the Error column out of the export and sets every column header to its
                // translated name.
                SetCsvFileName();

                var csv = new CSVHelper();
                csv.SetProgress = SetExportProgress;

                // Writes the CSV on a worker task in GB2312. CSVHelper reports progress through
                // SetExportProgress.
                await Task.Run(async () =>
                {
                    await csv.ExportData<NR40_DTMFContact, DTMFListMap>(selectedFile, this.List_Model, CommUtil.GetGB2312Encoding());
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
        /// Only moves the bar forward, so a lower or repeated progress value has no effect.
        /// </summary>
        private void SetExportProgress(double progressNum)
        {
            if (progressDlg.CurrentProgress < progressNum)
            {
                progressDlg.SetProgress(progressNum);
            }
        }

        /// <summary>
        /// Lets the user pick a file, then runs ImportData on a worker task. The progress dialog is
        /// closed afterwards whether the import succeeded, failed or found bad rows.
        /// </summary>
        private async void OnImport()
        {
            try
            {
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }

                this.progressDlg.ProgressTip = T("Importing");
                this.progressDlg.ShowDlg();
                // Sets the translated column names before parsing.
                SetCsvFileName();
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
        /// Reads the CSV into ImportDTMFList and checks each row. List_Model is only replaced when
        /// every row is valid, so a bad row leaves the current list untouched.
        /// </summary>
        private async Task ImportData(string file)
        {
            this.ImportDTMFList = new List<NR40_DTMFContact>();
            try
            {
                var csv = new CSVHelper();
                // Parses with the shared column models in GB2312, passing 32 as the row argument.
                this.ImportDTMFList = csv.GetCsvFileData<NR40_DTMFContact, DTMFListMap>(file, DTMFListMap.cSVModels, 32, CommUtil.GetGB2312Encoding());
            }
            catch (Exception e)
            {
                // When parsing throws, the exception message is translated and shown, and nothing
                // else changes.
                progressDlg.Close();

                await ShowMsgInfo(T(e.Message), AlertTypes.Error);
                return;
            }

            // An empty file skips the loop and leaves isImportSuccess true, so the list is
            // replaced by an empty one.
            var index = 0;
            bool isImportSuccess = true;
            var count = this.ImportDTMFList.Count;

            DTMFListMap.cSVModels.Where(l => l.IsEnum || l.IsBool);

            var _properties = typeof(NR40_DTMFContact).GetProperties();

            foreach (var DtmfItem in this.ImportDTMFList)
            {
                // Rows beyond the 32nd are skipped, but they stay in ImportDTMFList.
                if (index >= 32)
                {
                    break;
                }

                // Imported rows are renumbered from 0 in file order, whatever sheet index the file
                // gave them.
                DtmfItem.DTMFContactDataSheetIndex = index;
                DtmfItem.Index = ((index + 1)).ToString();

                // Percent done before this row. For example, with 20 rows the sixth row (index 5)
                // gives 5 × 100 / 20 = 25. The long arithmetic avoids int overflow, and the loop
                // only runs when count is above 0, so there is no division by zero.
                long progressNum = index * 100L / count;
                if (progressDlg.CurrentProgress < progressNum)
                {
                    progressDlg.SetProgress(progressNum);
                }
                index++;

                //check Contact Name
                if (!string.IsNullOrWhiteSpace(DtmfItem.DTMFContactAlias))
                {
                    DtmfItem.DTMFContactAlias = DtmfItem.DTMFContactAlias;
                    if (CommUtil.GetGB2312Encoding().GetByteCount(DtmfItem.DTMFContactAlias) > 16)
                    {
                        DtmfItem.DTMFContactAlias = CommUtil.SubstringByBytes(DtmfItem.DTMFContactAlias, 16);
                    }
                }

                // The system column must match a system alias exactly. The match becomes the
                // stored Id. A blank or unknown name marks the whole import as failed and adds a
                // message to the row.
                if (DTMFSystemList != null && !string.IsNullOrEmpty(DtmfItem.DtmfSystemName)
                    && DTMFSystemList.Any(l => l.Name.Equals(DtmfItem.DtmfSystemName)))
                {
                    DtmfItem.DtmfSystem = DTMFSystemList.Find(l => l.Name.Equals(DtmfItem.DtmfSystemName)).Id;
                }
                else
                {
                    isImportSuccess = false;
                    // Each message is added with a leading ";" so that several checks can be
                    // joined.
                    DtmfItem.ErrorMsg += ";" + T("DTMFSystem") + " " + T("DataMismatch");
                }

                //check Contact Input
                if (!string.IsNullOrEmpty(DtmfItem.DTMFContactCode))
                {
                    // The code is trimmed to 24 characters here as well, the same as when it is
                    // typed.
                    if (DtmfItem.DTMFContactCode.Length > 24)
                    {
                        DtmfItem.DTMFContactCode = DtmfItem.DTMFContactCode.Substring(0, 24);
                    }
                    else
                    {
                        DtmfItem.DTMFContactCode = DtmfItem.DTMFContactCode;
                    }
                }


                // Drops the first character, the ";" added above, so for example ";DTMFSystem
                // DataMismatch" becomes "DTMFSystem DataMismatch". A blank message becomes "".
                DtmfItem.ErrorMsg = !string.IsNullOrWhiteSpace(DtmfItem.ErrorMsg) ? DtmfItem.ErrorMsg.Substring(1) : "";

            }

            // Only when every row matched a system does the list get replaced and saved. Otherwise
            // the error modal opens and ImportDTMFList is kept for download.
            if (isImportSuccess)
            {
                progressDlg.SetProgress(100);
                this.List_Model = ImportDTMFList;
                SaveConfig();
                progressDlg.Close();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                (dialog) = true;
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Changes the shared column models in place. The Error column is exported only when
        /// isExportError is true, and every column's header becomes the translation of its Name.
        /// Because the models are shared, this must run before each CSV write.
        /// </summary>
        private void SetCsvFileName(bool isExportError = false)
        {
            if (DTMFListMap.cSVModels.Any(l => l.Name.Equals("Error")))
            {
                DTMFListMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = isExportError;
            }

            DTMFListMap.cSVModels.ForEach(l => { l.ExportName = T(l.Name); });
        }


        /// <summary>
        /// Writes the rows from the last import, including their error messages, to a user-chosen
        /// CSV file in GB2312, using the same column map as export. It then closes the modal.
        /// Cancelling the save dialog leaves the modal open.
        /// </summary>
        async void OnDownErrorList()
        {
            try
            {
                // Turns the Error column on for this file only. The next export or import call
                // turns it off again.
                this.SetCsvFileName(true);
                var fileName = "DTMFList_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                using (StreamWriter fileWriter = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                {
                    CsvWriter csvWriter = new CsvWriter(fileWriter, CultureInfo.InvariantCulture, false);
                    csvWriter.Context.RegisterClassMap<DTMFListMap>();
                    csvWriter.WriteRecords(this.ImportDTMFList);
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    this.dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Closes the error modal without saving anything. ImportDTMFList keeps the failed rows
        /// until the next import.
        /// </summary>
        private void OnCancel()
        {
            (this.dialog) = false;
            StateHasChanged();
        }

        /// <summary>
        /// Shows a snackbar message of the given alert type that closes after 5000 milliseconds.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
