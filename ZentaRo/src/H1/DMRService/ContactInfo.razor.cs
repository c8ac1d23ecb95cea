/*
 * Lets the user edit a list of contacts, read it from or write it to a device, and import or
 * export it as CSV. The list lives in CpsHelper.Spec.H1Cps.H1_Table under the key "H1_DMRContact".
 * It is loaded from there at start, formatted on a background task and shown in a virtualized
 * table whose rows switch to input controls when their IsEdit flag is set. SaveConfig puts the
 * list back into that table after edits and after a clean import. Device read and write run
 * through OnReadOrWrite or EnterPwdHandle into Connect, which handshakes, opens a password prompt
 * when the device refuses an empty password, and reports progress through ShowReadProgress. Text
 * fields and CSV files both use GB2312, and each text field is cut to 16 bytes of it.
 */
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.CSVMap.Contact;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace ZentaRo.Pages.H1.DMRService
{
    /// <summary>
    /// The page is reached at /H1/ContactInfo, and its whole UI is built by hand in BuildRenderTree
    /// rather than from markup.
    /// </summary>
    [Route("/H1/ContactInfo")]
    public class ContactInfo : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; } = default!;

        /// <summary>
        /// Supplies the file pickers: a save-as dialog for export and error download, and a CSV
        /// file chooser for import.
        /// </summary>
        [Inject] private AvaloniaFileService FileService { get; set; } = default!;

        [Inject]
        private IPopupService PopupService { get; set; } = default!;

        /// <summary>
        /// Broadcasts app-wide messages, such as the "no COM selected" notice or the connected
        /// notice sent after a successful read or write.
        /// </summary>
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

        [Inject]
        private NavigationManager NavMan { get; set; } = default!;

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = default!;

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = default!;

        /// <summary>
        /// The contact list that is edited, exported and written to the device. SaveConfig stores
        /// this same list object in the shared table, so changes to its rows can be seen there at
        /// once. Import and device read replace it with a new list.
        /// </summary>
        public List<H1_DMRContact> List_Model { get; set; }

        /// <summary>
        /// Set only after a clean import, to the first PageListLen rows of the new list.
        /// </summary>
        public List<H1_DMRContact> PageList { get; set; }

        private int _page { get; set; } = 1;
        /// <summary>
        /// The number of rows taken into PageList after an import.
        /// </summary>
        private int PageListLen = 8;

        private int pageLength { get; set; } = 1;

        /// <summary>
        /// Rows parsed from the last CSV import, each with its ErrorMsg filled in. This list is
        /// kept after a failed import so OnDownErrorList can write it out with the Error column.
        /// </summary>
        public List<H1_DMRContact> ImportDMRContactList { get; set; }

        /// <summary>
        /// 通话方式集合
        /// </summary>
        public List<ComBoboxType> CallTypeList { get; set; }

        /// <summary>
        /// Opens the import error modal, which offers to download the failed rows.
        /// </summary>
        private bool dialog { get; set; }

        /// <summary>
        /// Captured from the ProgressDlg rendered in BuildRenderTree through a component reference.
        /// It is null until the first render, so export and import rely on the page having
        /// rendered.
        /// </summary>
        ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// Validation rules for the password field, rebuilt on each render by OnAfterRenderAsync.
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        /// <summary>
        /// Status text shared by the progress dialog and the ProgressDlg component, for example
        /// "IsConnecting", then "Reading" or "Writing".
        /// </summary>
        private string ProgressTip { get; set; }

        /// <summary>
        /// Opens the password modal. Connect sets it when the device refuses the empty password.
        /// </summary>
        private bool PwdDialog { get; set; }

        /// <summary>
        /// Toggled by the eye icon in the password field to switch between plain text and a masked
        /// input.
        /// </summary>
        public bool IsShowPwd { get; set; }

        public string ReadWritePwd { get; set; }

        /// <summary>
        /// Shows the inline progress bar inside the password modal while EnterPwdHandle connects.
        /// </summary>
        private bool ShowPg { get; set; }

        /// <summary>
        /// Opens the prompt shown when the user writes an empty contact list.
        /// </summary>
        private bool AlertDialog { get; set; }

        /// <summary>
        /// Opens the modal progress dialog used during device read and write.
        /// </summary>
        private bool progDlg { get; set; }

        /// <summary>
        /// Percentage from 0 to 100, shown by both progress bars and set by ShowReadProgress.
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// While this is true, the table body shows a loading image instead of rows. It is cleared
        /// by FormatterData.
        /// </summary>
        private bool IsLoading { get; set; }

        /// <summary>
        /// Chooses between read and write. Connect, ShowReadProgress and the password modal all use
        /// it, so it must be set before OnReadOrWrite starts.
        /// </summary>
        private bool IsRead { get; set; }

        /// <summary>
        /// Takes the contact list from the shared table when one is stored there. Otherwise it
        /// starts with a single default contact at index 0 with call type 0. It also builds the
        /// three call type choices, whose Ids 0, 1 and 2 are the CallType values used across the
        /// page.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            IsLoading = true;
            List<H1_DMRContact> contactList = null;
            // The check on the key comes first so a missing entry is treated like a null list and
            // does not throw.
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DMRContact"))
            {
                contactList = CpsHelper.Spec.H1Cps.H1_Table["H1_DMRContact"] as List<H1_DMRContact>;
            }
            if (contactList != null)
            {
                List_Model = contactList;
            }
            else
            {
                // The table never starts empty: a fresh page has one contact, named with the
                // localised "Contact" text followed by " 0".
                List_Model = new List<H1_DMRContact>() { new H1_DMRContact() { CallAlias = T("Contact") + " 0", CallType = 0, DataSheetIndex = 0 } };
            }
            // The Ids here are compared with CallType throughout. Id 2 is the call type that
            // ComBoboxTypeOnChange allows on only one row, and Id 1 is the type every imported row
            // gets.
            CallTypeList = new List<ComBoboxType>()
            {

                new ZentaRo.Model.VM.ComBoboxType() { Name = T("GroupCall"),    Id = 0 },
                new ZentaRo.Model.VM.ComBoboxType() { Name = T("PrivateCall"),  Id = 1 },
                new ZentaRo.Model.VM.ComBoboxType() { Name = T("AllCall"),     Id = 2 }
            };
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Rebuilds the password rules on each render. On the first render it starts FormatterData
        /// on the thread pool without waiting for it, so the first paint shows the loading row
        /// until formatting ends.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            Rules = new List<Func<string, StringBoolean>>
            {
                value => value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$") ? true : T("InputIsNumber"),
                 value =>  (value != null && value.Length <= 8 )? true : T("Pwd_IsLessThan8"),
            };

            if (firstRender)
            {
                _ = Task.Run(FormatterData);

            }

        }

        /// <summary>
        /// Fills in the display fields of every row: a 1-based Index text, the call type name
        /// looked up in CallTypeList, and ContactID as text. It then clears IsLoading and asks for
        /// a render. It runs from Task.Run and after a device read, so the render request goes
        /// through InvokeAsync to reach the renderer's context.
        /// </summary>
        private async void FormatterData()
        {

            for (int i = 0; i < List_Model.Count; i++)
            {
                H1_DMRContact model = List_Model[i];
                model.Index = (i + 1).ToString();
                // A CallType that matches no Id in CallTypeList, or a null one, gets an empty name
                // instead of throwing from First.
                model.CallTypeName = model.CallType != null && CallTypeList.Any(l => l.Id.Equals(model.CallType)) ? CallTypeList.First(l => l.Id.Equals(model.CallType)).Name : "";
                // ContactIDStr is what the table shows when the row is not being edited, so it
                // must follow ContactID. A null ID becomes an empty text.
                model.ContactIDStr = ((model.ContactID == null) ? "" : model.ContactID.ToString());
            }
            IsLoading = false;
            await InvokeAsync(() => StateHasChanged());
        }

        /// <summary>
        /// Puts one row into edit mode. It first clears IsEdit on the row that was being edited, so
        /// only one row shows input controls at a time. A row that is already being edited is left
        /// as it is.
        /// </summary>
        private void DoubleClickRow(H1_DMRContact item)
        {
            if (item != null && item.IsEdit)
            {
                return;
            }
            var model = List_Model.FirstOrDefault(l => l.IsEdit);
            if (model != null)
                model.IsEdit = false;
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Runs after a row's call type changes. Only one row may hold call type 2. The count
        /// includes this row, because its CallType is already 2 here, so more than one means
        /// another row had it first. In that case the row falls back to type 0 and an error is
        /// shown. Otherwise the row's ID is fixed at 16777215, and its ID input is disabled while
        /// the type is 2.
        /// </summary>
        private async void ComBoboxTypeOnChange(H1_DMRContact item)
        {
            if (item.CallType != null && item.CallType == 2)
            {
                if (List_Model.Count(l => l.CallType == 2) > 1)
                {
                    item.CallType = 0;
                    await ShowMsgInfo(T("AllCallTypeError"), AlertTypes.Error);
                }
                else
                {
                    // 16777215 is also the largest ID that ImportData accepts.
                    item.ContactID = 16777215;
                }
            }
            // Refreshes the shown name even after a fall back to 0, so the cell shows the group
            // call name again.
            if (item.CallType != null && CallTypeList.Any(l => l.Id.Equals(item.CallType)))
            {
                item.CallTypeName = CallTypeList.First(l => l.Id.Equals(item.CallType)).Name;
            }
        }

        /// <summary>
        /// 校验群组
        /// </summary>
        /// <param name="item"></param>
        /// <param name="str"></param>
        /// <param name="i"> 0 联系人呼叫群; 1 联系人设呼叫地点;2 车台识别码;3 联系人省状态;4 联系人国家城市;5 备注</param>
        public void ValidateAlias(H1_DMRContact item, string str, int i)
        {
            if (GetGB2312Encoding().GetByteCount(str) > 16)
            {

                switch (i)
                {
                    case 0:
                        {
                            item.CallAlias = SubstringByBytes(str, 16);
                            break;
                        }
                    case 1:
                        {
                            item.CityAlias = SubstringByBytes(str, 16);

                            break;
                        }
                    case 2:
                        {
                            item.CallSign = SubstringByBytes(str, 16);

                            break;
                        }
                    case 3:
                        {
                            item.ProvStateAlias = SubstringByBytes(str, 16);

                            break;
                        }

                    case 4:
                        {
                            item.CountryAlias = SubstringByBytes(str, 16);

                            break;
                        }
                    case 5:
                        {
                            item.Remarks = SubstringByBytes(str, 16);

                            break;
                        }
                }
            }
            SaveConfig();
        }

        /// <summary>
        /// Runs when the ID input loses focus. An empty ID is replaced by the smallest positive ID
        /// no other row uses. For example, if rows hold 1, 2 and 4, the row gets 3. The scan stops
        /// below 16776415, which is the input's maximum, and freeID keeps its starting value of 1
        /// if the scan ends without a match. ContactIDStr is refreshed so the read-only cell shows
        /// the new value.
        /// </summary>
        private async void ValidateContactID(H1_DMRContact item)
        {
            if (item.ContactID == null)
            {
                int freeID = 1;
                if (item.ContactID == null)
                {

                    int callID = 1;
                    while (callID < 16776415)
                    {
                        // Each step scans the whole list, so the cost grows with the list size
                        // times the number of used low IDs.
                        if (List_Model.Any(l => l.ContactID != null && l.ContactID.Equals(callID)))
                        {
                            callID++;
                            continue;
                        }
                        freeID = callID;
                        break;
                    }
                }
                item.ContactID = freeID;
            }
            item.ContactIDStr = item.ContactID.ToString();
        }

        /// <summary>
        /// 校验数字
        /// </summary>
        public void ValidateNumber(H1_DMRContact item)
        {
            if (item.ContactID != null)
            {
                if (item.ContactID < 1 && item.ContactID != null) { item.ContactID = 1; }

                string str = item.ContactID.ToString();
                if (str.Length > 8)
                {
                    item.ContactID = Convert.ToInt32(str.Substring(0, 8));
                }
                SaveConfig();
            }
        }


        /// <summary>
        /// Stores List_Model in the shared table under "H1_DMRContact". It removes any old entry
        /// first, because Dictionary-style Add throws on a key that exists. Any exception,
        /// including a null table, is logged and reported as false rather than thrown.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DMRContact"))
                {
                    CpsHelper.Spec.H1Cps.H1_Table.Remove("H1_DMRContact");
                }
                CpsHelper.Spec.H1Cps.H1_Table.Add("H1_DMRContact", List_Model);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the longest prefix of value whose GB2312 byte count fits byteLength. Characters
        /// are counted one at a time, so a two-byte character is never split. For example, "ab"
        /// followed by eight Chinese characters is 18 bytes, and with a limit of 16 the result is
        /// "ab" plus seven characters (2 + 14 = 16). Null or empty text, or a limit of zero or
        /// less, gives an empty string. Text that already fits is returned as it is.
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding Encoding = GetGB2312Encoding();
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }

            byte[] byteArray = Encoding.GetBytes(value);
            if (byteArray.Length <= byteLength)
            {
                return value;
            }


            int currentByteCount = 0;
            int charCount = 0;

            for (int i = 0; i < value.Length; i++)
            {
                // Encoding each char on its own treats a surrogate pair as two separate chars, so
                // counts for such characters follow whatever the encoder does with a lone
                // surrogate.
                currentByteCount += Encoding.GetByteCount(value[i].ToString());
                if (currentByteCount > byteLength)
                {
                    break; // 超出限定的字节长度，停止添加字符
                }
                charCount++;
            }

            return value.Substring(0, charCount);
        }

        /// <summary>
        /// GB2312 is not available in .NET without the code pages provider, so the provider is
        /// registered before each lookup. Every caller gets the encoding through this method.
        /// </summary>
        public Encoding GetGB2312Encoding()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
        private async Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Shows a snackbar for 5000 ms. The other parts of the page report success and failure
            // only through this method.
            await PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Starts a device read with an empty password. Connect asks for a password only if the
        /// device refuses the empty one.
        /// </summary>
        private async void OnRead()
        {
            IsRead = true;
            ReadWritePwd = "";
            await OnReadOrWrite();
        }

        /// <summary>
        /// Starts a device write with an empty password. An empty contact list opens the alert
        /// prompt instead of writing. Pressing OK on that prompt goes on to OnShowMsg, which still
        /// performs the write.
        /// </summary>
        private async void OnWrite()
        {
            IsRead = false;
            ReadWritePwd = "";
            if (List_Model == null || List_Model.Count == 0)
            {
                progDlg = false;

                AlertDialog = true;
                await InvokeAsync(() => StateHasChanged());
                return;
            }
            await OnReadOrWrite();
        }


        /// <summary>
        /// Reads the port ("Com"), "Spec" and "IsNeedPwd" from session storage. Both Com and Spec
        /// must be set; otherwise it dispatches H1_NoSelectCOM and does nothing else. With them
        /// set, it opens the progress dialog and runs Connect on the thread pool. The wait covers
        /// the whole read or write, because Connect awaits the transfer. Any exception closes the
        /// dialog and shows a connection failure.
        /// </summary>
        private async Task OnReadOrWrite()
        {
            try
            {
                string com = await SessionStorageSer.GetItem<string>("Com");
                string spec = await SessionStorageSer.GetItem<string>("Spec");
                bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
                if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
                {
                    ProgressTip = T("IsConnecting");
                    Progress = 0;
                    progDlg = true;
                    // Connect blocks on CpsService calls, so it runs on a thread pool task. For
                    // that reason every render request inside it goes through InvokeAsync.
                    await Task.Run(async () =>
                    {
                        await InvokeAsync(() => StateHasChanged());
                        await Connect(com, spec, isNeedPwd);
                    });
                }
                else
                {
                    DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.H1_NoSelectCOM) });
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.Message);
                await InvokeAsync(() =>
                {
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                return;
            }
        }

        /// <summary>
        /// Handshakes with the device using a password from PasswordUtil.GetPwd. On success it
        /// reads or writes table type 1, depending on IsRead, and passes ShowReadProgress as the
        /// progress callback. After a read, it takes the list now stored in the shared table and
        /// reformats it. On failure there are three cases: a password error with no password
        /// entered opens the password modal; a password error with a password entered clears it and
        /// reports a wrong password; anything else reports a connection failure.
        /// </summary>
        private async Task Connect(string com, string spec, bool isNeedPwd)
        {
            string pwd = PasswordUtil.GetPwd(ReadWritePwd!, ReadWritePwd, IsRead);
            ReturnResult res = CpsService.HandShake(com, spec, pwd);
            if (res != null && res.Success)
            {

                if (IsRead)
                {
                    ProgressTip = T("Reading");
                    await InvokeAsync(() => StateHasChanged());

                    // The read is expected to leave its result in CpsHelper.Spec.H1Cps.H1_Table,
                    // which is where the next lines look for it.
                    await CpsService.ReadDataByTypeNum(com, spec, 1, ShowReadProgress);
                    List<H1_DMRContact> list = null;
                    if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DMRContact"))
                    {
                        list = CpsHelper.Spec.H1Cps.H1_Table["H1_DMRContact"] as List<H1_DMRContact>;
                    }
                    // If the read stored nothing under the key, the page keeps its current list.
                    if (list != null)
                    {
                        List_Model = list;
                        FormatterData();
                    }
                }
                else
                {
                    ProgressTip = T("Writing");
                    await InvokeAsync(() => StateHasChanged());
                    await CpsService.WriteDataByTypeNum(com, spec, 1, ShowReadProgress);
                }
            }
            else
            {
                // The handshake result's Msg is compared by exact text. An empty ReadWritePwd
                // means this was the first try, so the user is asked for a password instead of
                // being shown an error.
                if (res != null && !res.Success && res.Msg.Equals("Handle_IsErrorPwd") && string.IsNullOrEmpty(ReadWritePwd))
                {
                    progDlg = false;
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(StateHasChanged);
                }
                else if (res != null && !res.Success && res.Msg.Equals("Handle_IsErrorPwd"))
                {
                    // The wrong password is cleared so the next read or write starts again without
                    // one.
                    ReadWritePwd = "";
                    await InvokeAsync(() =>
                    {
                        progDlg = false;

                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
                else
                {
                    await InvokeAsync(() =>
                    {
                        progDlg = false;

                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                }
            }
        }



        /// <summary>
        /// Handler for OK on the empty-list prompt. It closes the prompt and goes on with the read
        /// or write that IsRead selects.
        /// </summary>
        private async Task OnShowMsg()
        {
            AlertDialog = false;
            await InvokeAsync(() => StateHasChanged());
            await OnReadOrWrite();
        }

        private async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }

        /// <summary>
        /// Closes the password modal without connecting. ReadWritePwd keeps whatever was typed
        /// until the next OnRead or OnWrite clears it.
        /// </summary>
        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Retries the connection with the password that was typed in. Unlike OnReadOrWrite, it
        /// shows progress on the bar inside the password modal (ShowPg) rather than opening the
        /// progress dialog. It closes the modal only after Connect returns. A second password
        /// refusal with a non-empty password clears the password and reports the error, so the user
        /// does not see the prompt open again.
        /// </summary>
        private async Task EnterPwdHandle()
        {
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            await InvokeAsync(StateHasChanged);
            string com = await SessionStorageSer.GetItem<string>("Com");
            string spec = await SessionStorageSer.GetItem<string>("Spec");
            bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;

                await Task.Run(async () =>
                {
                    await InvokeAsync(StateHasChanged);
                    await Connect(com, spec, isNeedPwd);
                });
            }
            else
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.H1_NoSelectCOM) });
            }
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }

        private async void OnExport()
        {
            try
            {
                // The file name holds the current date and time to the second, for example
                // Contact_20240101_093000.csv.
                string filename = $"Contact_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.csv";
                string selectedFile = await FileService.SaveCsvFile(filename);
                // An empty path means the save dialog was cancelled, so nothing is exported and no
                // progress is shown.
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;
                // The CSV is written on the thread pool. The success snackbar comes only after the
                // whole file has been written.
                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);

                });
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);

                progressDlg.Close();
            }
            catch (Exception e)
            {
                progressDlg.Close();
                LogsUtil.Error(e.Message);
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }

        }

        /// <summary>
        /// Writes List_Model to the chosen file as GB2312 CSV through ImportContactMap. The map's
        /// shared column list is prepared first: each column heading is set to the localised form
        /// of its Name, and the Error column is switched off. That switch matters because
        /// OnDownErrorList turns the Error column on in the same shared list.
        /// </summary>
        private async Task ExportData(string selectedFile)
        {

            ImportContactMap.ContactList.ForEach(l => l.ExportName = T(l.Name));
            if (ImportContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ImportContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // 创建一个StreamWriter来写入到文件
            using (StreamWriter fileStream = new StreamWriter(selectedFile, encoding: GetGB2312Encoding(), append: false))
            {
                // 使用CsvWriter写入数据
                using (var csv = new CsvHelper.CsvWriter(fileStream, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    csv.Context.RegisterClassMap<ImportContactMap>();
                    // The header row comes from the registered map, so the column set and headings
                    // follow ContactList.
                    csv.WriteHeader<H1_DMRContact>();
                    await csv.NextRecordAsync();
                    int processedRecords = 0;
                    int totalRecords = List_Model.Count;
                    foreach (var contact in List_Model)
                    {
                        csv.WriteRecord(contact);
                        await csv.NextRecordAsync();

                        // 更新已处理的记录数并计算进度
                        processedRecords++;
                        // The long arithmetic gives a whole percent rounded down. For example,
                        // record 3 of 8 gives 300 / 8 = 37. totalRecords cannot be zero here,
                        // because the loop runs only when the list has items.
                        long newProgress = (processedRecords * 100L) / totalRecords;

                        // 只有当进度至少增加1%时才更新UI
                        if (progressDlg.CurrentProgress < newProgress)
                        {
                            progressDlg.SetProgress(newProgress);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Lets the user pick a CSV file and runs ImportData on the thread pool behind the
        /// ProgressDlg. Cancelling the picker returns with no changes. Errors that escape
        /// ImportData close the dialog and show an import failure.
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

                await Task.Run(async () =>
                {
                    await ImportData(file);
                });
                progressDlg.Close();
            }
            catch (Exception e)
            {
                progressDlg.Close();
                LogsUtil.Error(e.Message);
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);

            }
        }

        private async Task ImportData(string file)
        {
            // Column headers are localised on the shared map before each read. The Error column is
            // switched off, as a file need not have one (the error download switches it on).
            ImportContactMap.ContactList.ForEach(l => l.ExportName = T(l.Name));
            if (ImportContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ImportContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // The list is reset before parsing, so a read failure leaves an empty error list
            // rather than rows from an earlier import.
            ImportDMRContactList = new List<H1_DMRContact>();
            int rowNumber = 0;
            try
            {
                CSVHelper CSVHelper = new CSVHelper();
                // The helper reads the file with the same GB2312 encoding that export writes, so
                // exported files can be imported again.
                ImportDMRContactList = CSVHelper.GetCsvFileData<H1_DMRContact, ImportContactMap>(file, ImportContactMap.ContactList, 5000000, GetGB2312Encoding());
            }
            catch (Exception e)
            {
                // A file that cannot be parsed closes the dialog and shows the exception's
                // message, passed through T. List_Model is left unchanged.
                progressDlg.Close();
                await ShowMsgInfo(T(e.Message), AlertTypes.Error);
                return;
            }
            bool noError = true;
            int index = 0;
            int count = ImportDMRContactList.Count;

            // Duplicates are found by comparing the raw ID text before any parsing, so "5" and
            // "05" count as different. Every row in a group of equal texts gets the unique-ID
            // error, the first row as well.
            foreach (IGrouping<string, H1_DMRContact> group in ImportDMRContactList.GroupBy(l => l.ContactIDStr).Where(l => l.Count() > 1))
            {
                foreach (var modell in group)
                {
                    modell.ErrorMsg = modell.ErrorMsg + ";" + T("CallID") + " " + T("MustBeUnique");
                    noError = false;
                }
            }
            foreach (var item in ImportDMRContactList)
            {
                // No more than 5,000,000 rows are processed. Because the cap is this low, index *
                // 100 stays within int range (under 500,000,000).
                if (index >= 5000000) break;
                item.DataSheetIndex = index;
                item.Index = (++rowNumber).ToString();
                // The percent is taken before index is increased, so it goes from 0 up to at most
                // 99. It reaches 100 only on a clean import. For example, with 200 rows, the row
                // at index 50 gives 25.
                var newProgress = (index * 100) / count;

                // 只有当进度至少增加1%时才更新UI
                if (progressDlg.CurrentProgress < newProgress)
                {
                    progressDlg.SetProgress(newProgress);
                }

                index++;


                //联系人频名称必填 长度小于16 唯一
                if (string.IsNullOrWhiteSpace(item.CallAlias))
                {
                    noError = false;
                    // Each error is added with a leading ";" and the first character is removed at
                    // the end of the row. For example, ";A;B" becomes "A;B".
                    item.ErrorMsg = item.ErrorMsg + ";" + T("CallPeopleAlias") + " " + T("NotNullAndBeUnique");
                }
                else
                {
                    // A valid alias is cut to 16 GB2312 bytes, the same limit ValidateAlias
                    // applies during editing.
                    item.CallAlias = SubstringByBytes(item.CallAlias, 16);
                }
                //联系人频通话方式
                item.CallType = 1;
                item.CallTypeName = CallTypeList != null && CallTypeList.Any(l => l.Id.Equals(item.CallType)) ? CallTypeList.Find(l => l.Id.Equals(item.CallType)).Name : "";

                //联系人频ID必填
                if (!string.IsNullOrWhiteSpace(item.ContactIDStr))
                {
                    // An empty ID text leaves ContactID as the CSV mapping set it. A non-empty
                    // text must parse as an int and be no larger than 16777215, or the row gets an
                    // error.
                    if (int.TryParse(item.ContactIDStr, out var contactIDInt))
                    {
                        if (contactIDInt <= 16777215)
                        {
                            item.ContactID = contactIDInt;
                        }
                        else
                        {
                            noError = false;
                            item.ErrorMsg = item.ErrorMsg + $";{T("CallID")} {T("OutOfRange")}:0-16777215";
                        }
                    }
                    else
                    {
                        noError = false;
                        item.ErrorMsg = item.ErrorMsg + ";" + T("CallID") + " " + T("IntForamtError");
                    }
                }
                //联系人频设地点
                if (!string.IsNullOrWhiteSpace(item.CityAlias))
                {
                    item.CityAlias = SubstringByBytes(item.CityAlias, 16);
                }
                //车台识别码

                if (!string.IsNullOrWhiteSpace(item.CallSign))
                {
                    item.CallSign = SubstringByBytes(item.CallSign, 16);
                }

                //联系人省状态
                if (!string.IsNullOrWhiteSpace(item.ProvStateAlias))
                {
                    item.ProvStateAlias = SubstringByBytes(item.ProvStateAlias, 16);
                }
                //联系人国家城市
                if (!string.IsNullOrWhiteSpace(item.CountryAlias))
                {
                    item.CountryAlias = SubstringByBytes(item.CountryAlias, 16);
                }

                //备注名
                if (!string.IsNullOrWhiteSpace(item.Remarks))
                {
                    item.Remarks = SubstringByBytes(item.Remarks, 16);
                }
                // A row with no errors ends with an empty ErrorMsg rather than null.
                item.ErrorMsg = !string.IsNullOrEmpty(item.ErrorMsg) ? item.ErrorMsg.Substring(1, item.ErrorMsg.Length - 1) : "";
            }



            // Any error anywhere rejects the whole file: List_Model and the shared table stay as
            // they were, and the error modal opens. The parsed rows stay in ImportDMRContactList
            // so OnDownErrorList can export them. Only a clean file replaces the list and is
            // saved.
            if (noError)
            {
                progressDlg.CurrentProgress = 100;
                List_Model = ImportDMRContactList;
                SaveConfig();

                PageList = List_Model.Take(PageListLen).ToList();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }



        /// <summary>
        /// Writes the rows of the last import, with their ErrorMsg, to a timestamped CSV file. It
        /// first switches the Error column on in the shared map and localises the headings, which
        /// ExportData and ImportData switch off again next time. Cancelling the save dialog keeps
        /// the error modal open.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                if (ImportContactMap.ContactList.Any(l => l.Name.Equals("Error")))
                {
                    ImportContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = true;
                }
                ImportContactMap.ContactList.ForEach(l =>
                {
                    l.ExportName = T(l.Name);
                });
                string fileName = "Contact_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                string selectedFile = await FileService.SaveCsvFile(fileName);
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                // The using declarations dispose the writers when the method ends, so the file is
                // flushed and closed after the success message is shown.
                using var fileStream = new StreamWriter(selectedFile, encoding: GetGB2312Encoding(), append: false);
                using var csv = new CsvHelper.CsvWriter(fileStream, System.Globalization.CultureInfo.InvariantCulture, false);
                csv.Context.RegisterClassMap<ImportContactMap>();
                csv.WriteRecords(ImportDMRContactList);
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception e)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
                LogsUtil.Error(e.Message);
            }
        }

        /// <summary>
        /// Closes the import error modal and drops the option to download the errors. The current
        /// list is not changed.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Progress callback for the device read and write, driven by the status text. "Success"
        /// and "Fail" close the progress dialog and show a message based on IsRead. Only "Success"
        /// also sends H1_ConnectCOM. "Progress" turns p of t into a rounded whole percent. Other
        /// status values are ignored.
        /// </summary>
        async Task ShowReadProgress(string status, int p, int t)
        {

            switch (status)
            {
                case "Success":
                    {

                        await InvokeAsync(() =>
                        {
                            progDlg = false;
                            StateHasChanged();
                        });
                        string tip = IsRead ? T("ReadSuccess") : T("WriteSuccess");
                        await ShowMsgInfo(tip, AlertTypes.Success);
                        DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.H1_ConnectCOM) });
                        break;
                    }
                case "Fail":
                    {
                        Progress = 0;
                        await InvokeAsync(() =>
                        {
                            progDlg = false;
                            StateHasChanged();
                        });
                        string tip = IsRead ? T("ReadFail") : T("WriteFail");
                        await ShowMsgInfo(tip, AlertTypes.Error);
                        break;
                    }
                case "Progress":
                    {
                        if (p > 0)
                        {
                            // For example, p = 37 and t = 150 gives 24.67, which rounds to 25.
                            // Ceiling has no further effect after Round. Values of p that are zero
                            // or less are skipped, so a zero t is never divided by when p is 0.
                            Progress = Math.Ceiling(Math.Round((double)p / t * 100));
                            await InvokeAsync(() => StateHasChanged());
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the page: a card with four toolbar buttons and the contact table, then the import
        /// error modal, the ProgressDlg used for CSV work, the progress dialog for device
        /// transfers, the password modal and the empty-list prompt. Blazor diffs by sequence
        /// number, so each block keeps its own fixed number range. Helpers that take a seq use the
        /// numbers from seq upward, which is why the callers space them apart.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardTitle>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
                {
                    // Each button takes six sequence numbers (seq to seq+5), so the buttons are
                    // spaced 10 apart. The labels are passed through T.
                    RenderToolButton(title, 10, "margin-top:10px", OnRead, "联系人读频");
                    RenderToolButton(title, 20, "margin-top:10px;margin-left:20px", OnExport, "导出");
                    RenderToolButton(title, 30, "margin-top:10px;margin-left:20px", OnImport, "导入");
                    RenderToolButton(title, 40, "margin-top:10px;margin-left:20px", OnWrite, "联系人写频");
                }));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenComponent<MsTable>(6);
                    cardText.AddAttribute(7, "FixedHeader", true);
                    cardText.AddAttribute(8, "Class", "cpstable1");
                    // The table body is rebuilt from List_Model on every render through
                    // RenderContactTable.
                    cardText.AddAttribute(9, "ChildContent", (RenderFragment)RenderContactTable);
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(50);
            builder.AddAttribute(51, "Title", T("Error"));
            builder.AddAttribute(52, "Persistent", true);
            // Save on the error modal downloads the failed rows, and Cancel closes the modal. The
            // ValueChanged callback keeps dialog in sync when the modal closes itself.
            builder.AddAttribute(53, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddAttribute(54, "CancelText", T("Cancel"));
            builder.AddAttribute(55, "SaveText", T("Download"));
            builder.AddAttribute(56, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddAttribute(57, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(58, "Value", dialog);
            builder.AddAttribute(59, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(60, "ChildContent", (RenderFragment)(errorContent => errorContent.AddContent(61, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(70);
            builder.AddAttribute(71, "ProgressTip", ProgressTip);
            // This capture is the only place progressDlg is set, and OnExport and OnImport call
            // methods on it.
            builder.AddComponentReferenceCapture(72, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();

            builder.OpenComponent<MxDialog>(80);
            builder.AddAttribute(81, "Persistent", true);
            builder.AddAttribute(82, "Width", (StringNumber)300);
            // Bound to progDlg, which OnReadOrWrite opens and which Connect or ShowReadProgress
            // closes.
            builder.AddAttribute(83, "Value", progDlg);
            builder.AddAttribute(84, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
            builder.AddAttribute(85, "ChildContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<MxCard>(86);
                dialogContent.AddAttribute(87, "Color", "primary");
                dialogContent.AddAttribute(88, "Dark", true);
                dialogContent.AddAttribute(89, "ChildContent", (RenderFragment)(progressCard =>
                {
                    progressCard.OpenComponent<MxCardText>(90);
                    progressCard.AddAttribute(91, "ChildContent", (RenderFragment)(progressText =>
                    {
                        progressText.AddContent(92, ProgressTip);
                        RenderProgressBar(progressText, 100, "blue-grey", "pointer-events: none;");
                    }));
                    progressCard.CloseComponent();
                }));
                dialogContent.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(120);
            builder.AddAttribute(121, "Width", (StringNumber)500);
            // The same modal serves read and write. IsRead picks the title, the label and what
            // Connect does after the password is entered.
            builder.AddAttribute(122, "Title", IsRead ? T("Read") : T("Write"));
            builder.AddAttribute(123, "SaveText", "OK");
            builder.AddAttribute(124, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddAttribute(125, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddAttribute(126, "Value", PwdDialog);
            builder.AddAttribute(127, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
            builder.AddAttribute(128, "ChildContent", (RenderFragment)RenderPasswordContent);
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(180);
            builder.AddAttribute(181, "Width", (StringNumber)300);
            builder.AddAttribute(182, "Title", T("prompt"));
            builder.AddAttribute(183, "SaveText", "OK");
            builder.AddAttribute(184, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnShowMsg));
            // Cancel only closes the prompt, so no write takes place.
            builder.AddAttribute(185, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => AlertDialog = false));
            builder.AddAttribute(186, "Value", AlertDialog);
            builder.AddAttribute(187, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => AlertDialog = value));
            builder.AddAttribute(188, "ChildContent", (RenderFragment)(alertContent =>
            {
                alertContent.OpenComponent<MxCard>(189);
                alertContent.AddAttribute(190, "Elevation", (StringNumber)0);
                alertContent.AddAttribute(191, "ChildContent", (RenderFragment)(alertCard =>
                {
                    alertCard.OpenComponent<MxCardText>(192);
                    alertCard.AddAttribute(193, "ChildContent", (RenderFragment)(alertText =>
                    {
                        alertText.AddContent(194, T("ImportNullContact"));
                        alertText.AddMarkupContent(195, "<br>");
                    }));
                    alertCard.CloseComponent();
                }));
                alertContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one primary button and passes its text through T. It uses sequence numbers seq to
        /// seq+5, so callers must leave at least six numbers between buttons.
        /// </summary>
        private void RenderToolButton(RenderTreeBuilder builder, int seq, string style, Action onClick, string text)
        {
            builder.OpenComponent<MxButton>(seq);
            builder.AddAttribute(seq + 1, "Style", style);
            builder.AddAttribute(seq + 2, "Color", "primary");
            builder.AddAttribute(seq + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(seq + 4, "ChildContent", (RenderFragment)(buttonContent => buttonContent.AddContent(seq + 5, T(text))));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the header and body of the table. While IsLoading is set, the body is a single
        /// loading row. Otherwise rows come from a Virtualize component over List_Model, which
        /// renders only the rows near the visible area and uses a tr spacer so the table markup
        /// stays valid.
        /// </summary>
        private void RenderContactTable(RenderTreeBuilder table)
        {
            table.OpenElement(0, "thead");
            table.OpenElement(1, "tr");
            table.OpenElement(2, "th");
            table.AddAttribute(3, "class", " text-start  ");
            table.AddAttribute(4, "style", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px");
            table.AddContent(5, T("Index"));
            table.CloseElement();
            // The header sequence numbers 6 to 9 are reused on each pass of the loop, which Blazor
            // allows for content built in a loop.
            foreach (string header in new[] { "ContactsAlias", "CallType", "CallID", "City", "Province", "Country" })
            {
                table.OpenElement(6, "th");
                table.AddAttribute(7, "class", "text-left");
                table.AddAttribute(8, "style", "padding: 0 3px;");
                table.AddContent(9, T(header));
                table.CloseElement();
            }
            table.CloseElement();
            table.CloseElement();
            table.OpenElement(10, "tbody");
            if (IsLoading)
            {
                // The colspan of 10 is wider than the seven header columns, so the loading image
                // spans the whole table.
                table.AddMarkupContent(11, "<tr><td colspan=\"10\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
            }
            else
            {
                table.OpenComponent<Virtualize<H1_DMRContact>>(12);
                table.AddAttribute(13, "Items", List_Model);
                // ItemSize is the row height estimate Virtualize uses to size its spacers before
                // rows are measured.
                table.AddAttribute(14, "ItemSize", 10f);
                table.AddAttribute(15, "OverscanCount", 10);
                table.AddAttribute(16, "SpacerElement", "tr");
                table.AddAttribute(17, "ChildContent", (RenderFragment<H1_DMRContact>)(context => row => RenderContactRow(row, context)));
                table.CloseComponent();
            }
            table.CloseElement();
        }

        /// <summary>
        /// Renders one contact as a table row. Each cell shows plain text unless the row's IsEdit
        /// is set, and then shows an input control instead. The row key is DataSheetIndex, so
        /// Blazor matches rows by that value across renders rather than by position.
        /// </summary>
        private void RenderContactRow(RenderTreeBuilder row, H1_DMRContact context)
        {
            row.OpenElement(0, "tr");
            row.AddAttribute(1, "id", "row-" + context.DataSheetIndex.ToString());
            row.SetKey(context.DataSheetIndex);
            row.OpenElement(2, "td");
            row.AddAttribute(3, "class", "text-start ");
            row.AddAttribute(4, "style", "left: 0px;padding: 0 3px;");
            row.AddContent(5, context.Index);
            row.CloseElement();

            // Each alias cell takes sequence numbers seq to seq+13, so the cells start at 10, 70,
            // 90 and 110 and do not overlap the fixed numbers 30 to 66 used here. The number after
            // the getter picks the field for ValidateAlias: 0 alias, 1 city, 3 province, 4
            // country.
            RenderAliasCell(row, 10, context, () => context.CallAlias, value => context.CallAlias = value, () => context.CallAlias, 0, "max-width:150px;min-width:100px;");

            row.OpenElement(30, "td");
            row.AddAttribute(31, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!context.IsEdit)
            {
                row.AddContent(32, context.CallTypeName);
            }
            else
            {
                row.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(33);
                row.AddAttribute(34, "Items", CallTypeList);
                row.AddAttribute(35, "Outlined", true);
                row.AddAttribute(36, "Style", "max-width:120px;min-width:100px;");
                row.AddAttribute(37, "Label", "");
                row.AddAttribute(38, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
                row.AddAttribute(39, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                // OnChange runs ComBoboxTypeOnChange, which may undo the choice when another row
                // already holds call type 2.
                row.AddAttribute(40, "OnChange", EventCallback.Factory.Create<int?>(this, () => ComBoboxTypeOnChange(context)));
                row.AddAttribute(41, "Value", context.CallType);
                row.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.CallType = value));
                row.AddAttribute(43, "ValueExpression", (Expression<Func<int?>>)(() => context.CallType));
                row.CloseComponent();
            }
            row.CloseElement();

            row.OpenElement(50, "td");
            row.AddAttribute(51, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!context.IsEdit)
            {
                row.AddContent(52, context.ContactIDStr);
            }
            else
            {
                row.OpenComponent<MxInput<int?>>(53);
                // Each keystroke clamps and cuts the number through ValidateNumber, and leaving
                // the field fills in a free ID when it is empty.
                row.AddAttribute(54, "OnInput", EventCallback.Factory.Create<int?>(this, () => ValidateNumber(context)));
                row.AddAttribute(55, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => ValidateContactID(context)));
                row.AddAttribute(56, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                {
                    prop.Min = 1;
                    prop.Step = 1;
                    // The input allows 1 to 16776415, while call type 2 sets the ID to 16777215.
                    // That is why the input is disabled for call type 2 on the next lines.
                    prop.Max = 16776415;
                }));
                row.AddAttribute(57, "Label", "");
                row.AddAttribute(58, "Type", "number");
                row.AddAttribute(59, "Dense", true);
                row.AddAttribute(60, "SingleLine", true);
                row.AddAttribute(61, "Outlined", true);
                row.AddAttribute(62, "Style", "max-width:120px;min-width:100px;");
                row.AddAttribute(63, "Disabled", context.CallType == 2);
                row.AddAttribute(64, "Value", context.ContactID);
                row.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.ContactID = value));
                row.AddAttribute(66, "ValueExpression", (Expression<Func<int?>>)(() => context.ContactID));
                row.CloseComponent();
            }
            row.CloseElement();

            RenderAliasCell(row, 70, context, () => context.CityAlias, value => context.CityAlias = value, () => context.CityAlias, 1, "max-width:120px;min-width:100px;");
            RenderAliasCell(row, 90, context, () => context.ProvStateAlias, value => context.ProvStateAlias = value, () => context.ProvStateAlias, 3, "max-width:120px;min-width:100px;");
            RenderAliasCell(row, 110, context, () => context.CountryAlias, value => context.CountryAlias = value, () => context.CountryAlias, 4, "max-width:120px;min-width:100px;");
            row.CloseElement();
        }

        /// <summary>
        /// Renders one text cell, either as plain text or, for the row being edited, as an input
        /// bound through getValue, setValue and valueExpression. Each input event runs
        /// ValidateAlias with aliasType, which cuts the field to 16 GB2312 bytes and saves the
        /// list. The inputStyle applies only to the input. The cell's own style is the same for
        /// every column.
        /// </summary>
        private void RenderAliasCell(RenderTreeBuilder row, int seq, H1_DMRContact context, Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression, int aliasType, string inputStyle)
        {
            row.OpenElement(seq, "td");
            row.AddAttribute(seq + 1, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!context.IsEdit)
            {
                row.AddContent(seq + 2, getValue());
            }
            else
            {
                row.OpenComponent<MxInput<string>>(seq + 3);
                row.AddAttribute(seq + 4, "Label", "");
                row.AddAttribute(seq + 5, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context, getValue(), aliasType)));
                row.AddAttribute(seq + 6, "Type", "string");
                row.AddAttribute(seq + 7, "Dense", true);
                row.AddAttribute(seq + 8, "SingleLine", true);
                row.AddAttribute(seq + 9, "Outlined", true);
                row.AddAttribute(seq + 10, "Style", inputStyle);
                row.AddAttribute(seq + 11, "Value", getValue());
                row.AddAttribute(seq + 12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                row.AddAttribute(seq + 13, "ValueExpression", valueExpression);
                row.CloseComponent();
            }
            row.CloseElement();
        }

        /// <summary>
        /// Builds the password modal body: a label that depends on IsRead, and a password field
        /// that uses Rules. The eye icon flips IsShowPwd to show or mask the text. While
        /// EnterPwdHandle is connecting, ShowPg adds a progress bar placed absolutely over the
        /// modal.
        /// </summary>
        private void RenderPasswordContent(RenderTreeBuilder content)
        {
            content.OpenComponent<MxCard>(0);
            content.AddAttribute(1, "Elevation", (StringNumber)0);
            content.AddAttribute(2, "ChildContent", (RenderFragment)(pwdCard =>
            {
                pwdCard.OpenComponent<MxCardText>(3);
                pwdCard.AddAttribute(4, "ChildContent", (RenderFragment)(pwdText =>
                {
                    pwdText.OpenComponent<MxRow>(5);
                    pwdText.AddAttribute(6, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    pwdText.AddAttribute(7, "ChildContent", (RenderFragment)(pwdRow =>
                    {
                        pwdRow.OpenComponent<MxCol>(8);
                        pwdRow.AddAttribute(9, "Md", (StringNumber)6);
                        pwdRow.AddAttribute(10, "Sm", (StringNumber)4);
                        pwdRow.AddAttribute(11, "ChildContent", (RenderFragment)(labelCol =>
                        {
                            labelCol.OpenComponent<MxSubheader>(12);
                            labelCol.AddAttribute(13, "Style", "justify-content: flex-end;white-space:nowrap");
                            labelCol.AddAttribute(14, "ChildContent", (RenderFragment)(label => label.AddContent(15, IsRead ? T("Pwd_FreqRead") : T("Pwd_FreqWrite"))));
                            labelCol.CloseComponent();
                        }));
                        pwdRow.CloseComponent();
                        pwdRow.OpenComponent<MxCol>(16);
                        pwdRow.AddAttribute(17, "Md", (StringNumber)6);
                        pwdRow.AddAttribute(18, "Sm", (StringNumber)8);
                        pwdRow.AddAttribute(19, "ChildContent", (RenderFragment)(inputCol =>
                        {
                            inputCol.OpenComponent<MxSubheader>(20);
                            inputCol.AddAttribute(21, "Style", "overflow:visible");
                            inputCol.AddAttribute(22, "ChildContent", (RenderFragment)(inputHeader =>
                            {
                                inputHeader.OpenComponent<MxTextField<string>>(23);
                                inputHeader.AddAttribute(24, "Type", IsShowPwd ? "text" : "password");
                                inputHeader.AddAttribute(25, "Label", "");
                                inputHeader.AddAttribute(26, "Rules", Rules);
                                inputHeader.AddAttribute(27, "Dense", true);
                                inputHeader.AddAttribute(28, "SingleLine", true);
                                inputHeader.AddAttribute(29, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsShowPwd = !IsShowPwd));
                                inputHeader.AddAttribute(30, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                inputHeader.AddAttribute(31, "Outlined", true);
                                inputHeader.AddAttribute(32, "Style", "max-width:200px;min-width:200px;");
                                inputHeader.AddAttribute(33, "Value", ReadWritePwd);
                                // The typed value goes into ReadWritePwd, which Connect passes to
                                // PasswordUtil.GetPwd on the next attempt.
                                inputHeader.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReadWritePwd = value));
                                inputHeader.AddAttribute(35, "ValueExpression", (Expression<Func<string>>)(() => ReadWritePwd));
                                inputHeader.CloseComponent();
                            }));
                            inputCol.CloseComponent();
                        }));
                        pwdRow.CloseComponent();
                    }));
                    pwdText.CloseComponent();
                }));
                pwdCard.CloseComponent();
            }));
            content.CloseComponent();
            if (ShowPg)
            {
                RenderProgressBar(content, 40, "blue", "position:absolute;left:0px;top:155px;pointer-events: none;");
            }
        }

        /// <summary>
        /// Renders a 20-pixel progress bar bound to Progress, with the current percent in bold
        /// inside it. It uses sequence numbers seq to seq+9, so callers give it its own range, such
        /// as 100 in the progress dialog and 40 in the password modal.
        /// </summary>
        private void RenderProgressBar(RenderTreeBuilder builder, int seq, string color, string style)
        {
            builder.OpenComponent<MxProgress>(seq);
            builder.AddAttribute(seq + 1, "Color", color);
            builder.AddAttribute(seq + 2, "Class", "mb-0");
            builder.AddAttribute(seq + 3, "Height", (StringNumber)20);
            builder.AddAttribute(seq + 4, "Style", style);
            builder.AddAttribute(seq + 5, "Value", Progress);
            builder.AddAttribute(seq + 6, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
            builder.AddAttribute(seq + 7, "ChildContent", (RenderFragment<double>)(percent => percentContent =>
            {
                percentContent.OpenElement(seq + 8, "strong");
                percentContent.AddContent(seq + 9, $"{percent}%");
                percentContent.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
