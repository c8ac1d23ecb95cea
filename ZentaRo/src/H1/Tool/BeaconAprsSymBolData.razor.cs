/*
 * Lets the user pick a serial port and a file, then writes that file to a device over the port
 * with a progress display. Write checks the port and file, reads "Spec" and "IsNeedPwd" from
 * session storage, opens the progress dialog and runs Connect on a background task. Connect
 * handshakes through CpsService with a key built from WritePwd. On success it writes the file and
 * passes ShowReadProgress as the callback that moves the progress value and ends the dialog. If
 * the device rejects the password and none was typed, the password dialog opens, and saving it
 * runs EnterPwdHandle to connect again.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.H1.Tool
{
    [Route("/H1/BeaconAprsSymBolData")]
    public partial class BeaconAprsSymBolData : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        public string FilePath { get; set; }
        public bool progDlg { get; set; }
        private double Progress { get; set; } = 0;
        private string ProgressTip { get; set; } = "";
        private bool PwdDialog { get; set; } = false;
        public bool IsShowPwd { get; set; } = false;
        public string WritePwd { get; set; }
        private bool ShowPg { get; set; } = false;
        /// <summary>
        /// Each rule returns true or a localized message. The first allows only digits and
        /// whitespace, and the second allows at most 8 characters. A null value fails both.
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        private async Task SelectFile()
        {

            // A null result keeps the previously chosen path.
            string file = await this.FileService.SelectFile();
            if (file != null)
            {
                this.FilePath = file;
            }
        }

        public string Com { get; set; } = "";

        /// <summary>
        /// Filled by GetPortList with one VMItem per port, using the port name for both fields.
        /// </summary>
        IList<VMItem> comList = new List<VMItem> { };

        private async Task Write()
        {

            // The port is checked before the file, so only the first missing one is reported.
            if (string.IsNullOrWhiteSpace(this.Com))
            {
                await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
                return;
            }
            if (string.IsNullOrWhiteSpace(this.FilePath))
            {
                await ShowMsgInfo(T("SelectFile"), AlertTypes.Error);
                return;
            }

            string spec = await this.SessionStorageSer.GetItem<string>("Spec");
            bool isNeedPwd = await this.SessionStorageSer.GetItem<bool>("IsNeedPwd");
            // Com is already known to be non-blank here, so the branch depends on spec. A missing
            // spec dispatches a Confirmation message instead of connecting.
            if (!string.IsNullOrEmpty(this.Com) && !string.IsNullOrEmpty(spec))
            {
                this.ProgressTip = T("IsConnecting");
                this.Progress = 0;
                this.progDlg = true;
                // The handshake call is synchronous, so it runs on a pool task. State changes are
                // routed back through InvokeAsync for rendering.
                await Task.Run(async () =>
                {
                    await InvokeAsync(StateHasChanged);
                    await Connect(this.Com, spec, isNeedPwd);
                });
            }
            else
            {
                this.DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.Confirmation) });
            }
        }

        private async Task Connect(string com, string spec, bool isNeedPwd)
        {
            // On the first attempt WritePwd is usually unset. It only holds a value after the
            // password dialog has been saved.
            string key = PasswordUtil.GetPwd("", WritePwd, false);
            ReturnResult result = CpsService.HandShake(com, spec, key);
            if (result != null && result.Success)
            {
                this.ProgressTip = T("Writing");
                await InvokeAsync(StateHasChanged);
                await CpsService.WriteBytebaseData(com, spec, this.FilePath, 0x60, ShowReadProgress);
            }
            else if (result != null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd") && string.IsNullOrEmpty(this.WritePwd))
            {
                // A wrong password with nothing typed hides both progress displays and asks for a
                // password instead of reporting an error.
                this.progDlg = false;// 关闭进度   
                this.ShowPg = false;
                PwdDialog = true;
                await InvokeAsync(StateHasChanged);
            }
            else if (result != null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd"))
            {
                // A typed password was rejected, so it is cleared and the next retry starts blank.
                this.WritePwd = "";
                await InvokeAsync(() => { this.progDlg = false; this.StateHasChanged(); });
                await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
            }
            else
            {
                // Any other outcome, including a null result, closes the dialog and reports a
                // plain connection failure.
                await InvokeAsync(() => { this.progDlg = false; this.StateHasChanged(); });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
        }

        protected override async Task OnInitializedAsync()
        {
            Rules = new List<Func<string, StringBoolean>>
            {
                value => (value != null && Regex.IsMatch(value, @"^(?:[0-9\s]*)$")) ? true : T("InputIsNumber"),
                value => (value != null && value.Length <= 8) ? true : T("Pwd_IsLessThan8"),
            };
            // Restores the last port stored under the key "Com".
            Com = await this.SessionStorageSer.GetItem<string>(nameof(Com));
            this.GetPortList();

        }

        private async Task OnSavePwd()
        {

            await EnterPwdHandle();

        }

        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();

        }

        private async Task EnterPwdHandle()
        {
            // The retry path uses ShowPg for its progress display, while Write uses progDlg.
            this.ShowPg = true;
            this.Progress = 0;
            this.ProgressTip = T("IsConnecting");
            await InvokeAsync(StateHasChanged);
            // The port comes from the Com property, the one the first attempt used.
            string com = this.Com;
            string spec = await this.SessionStorageSer.GetItem<string>("Spec");
            bool isNeedPwd = await this.SessionStorageSer.GetItem<bool>("IsNeedPwd");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                this.ProgressTip = T("IsConnecting");
                this.Progress = 0;
                await Task.Run(async () =>
                {
                    await InvokeAsync(StateHasChanged);
                    await Connect(com, spec, isNeedPwd);
                });
            }
            else
            {
                this.DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.Confirmation) });
            }
            // The dialog is closed only after the retry, including the whole write, has returned.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }


        public void GetPortList()
        {
            // The list is cleared first so each refresh replaces the entries rather than appending
            // duplicates.
            comList.Clear();
            if (this.serial == null)
            {
                this.serial = new SerialOperationStreamUtil();
            }
            // Port names come from the static SerialCheck, not from the serial instance created
            // above.
            foreach (string portName in SerialOperationStreamUtil.SerialCheck())
            {
                comList.Add(new VMItem(portName, portName));
            }
        }

        private void RefreshPort()
        {
            this.GetPortList();
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Messages go to the snackbar queue, so consecutive calls are shown in turn.
            return this.PopupService.EnqueueSnackbarAsync(content, type);
        }


        private SerialOperationStreamUtil serial;

        //显示读写结果
        private async Task ShowReadProgress(string status, int p, int t)
        {
            // The status values are "Success", "Fail" and "Progress". Any other status is ignored.
            // p is the amount done and t is the total.
            switch (status)
            {
                case "Success":// 成功
                    await InvokeAsync(() => { this.progDlg = false; this.StateHasChanged(); });
                    await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);

                    // After the success snackbar, a Success message is also dispatched so other
                    // listeners can react.
                    this.DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.Success) });
                    break;
                case "Fail":// 失败
                    // Resetting Progress means the next attempt starts its bar from zero.
                    this.Progress = 0;
                    await InvokeAsync(() => { this.progDlg = false; this.StateHasChanged(); });
                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                    break;
                case "Progress":// 进度
                    // Updates with p of zero are skipped, so the bar keeps its current value until
                    // work is reported.
                    if (p > 0)
                    {
                        // For example, p=37 and t=120 gives 30.83, which Math.Round makes 31.
                        // Ceiling then leaves 31, because the value is already whole.
                        this.Progress = Math.Ceiling(Math.Round(p / (double)t * 100));
                        await InvokeAsync(StateHasChanged);
                    }
                    break;
            }
        }
    }
}
