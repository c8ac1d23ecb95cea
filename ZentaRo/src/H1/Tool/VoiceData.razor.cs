/*
 * Renders a page for writing a chosen bin file to a device through a serial port, with a progress
 * dialog and a password modal. Write checks the port and path, reads "Spec" from session storage
 * and runs Connect on a background task. Connect does a handshake and, on success, awaits
 * WriteBytebaseData, whose callback ShowReadProgress moves the progress bar and closes the dialog.
 * A password error with no password yet opens the modal, and saving it runs EnterPwdHandle, which
 * calls Connect again with the typed password. Both progress bars bind to the same Progress field,
 * and every render from the background task goes through InvokeAsync.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


namespace ZentaRo.Pages.H1.Tool
{
    [Route("/H1/VoiceData")]
    public class VoiceData : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { set; get; }
        [Inject]
        private AvaloniaFileService FileService { set; get; }
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { set; get; }
        [Inject]
        private ISessionStorageService SessionStorageSer { set; get; }
        [Inject]
        private ILocalStorageService LocalStorageSer { set; get; }


        /// <summary>
        /// Created on the first GetPortList call and reused after that; the port names themselves
        /// come from the static SerialCheck.
        /// </summary>
        private SerialOperationStreamUtil serial;
        /// <summary>
        /// Bound to the persistent progress dialog. Write opens it; a finished write, a failed
        /// write or a failed connect closes it.
        /// </summary>
        public bool progDlg { get; set; } = false;
        /// <summary>
        /// Percentage from 0 to 100, shared by the progress dialog's bar and the bar inside the
        /// password modal.
        /// </summary>
        private double Progress { set; get; } = 0;
        private string ProgressTip { set; get; } = null;
        private string FilePath { set; get; } = "";
        /// <summary>
        /// Opened by Connect only when the handshake reports a wrong password and no password has
        /// been typed yet.
        /// </summary>
        private bool PwdDialog { set; get; } = false;
        public bool IsShowPwd { set; get; } = false;
        /// <summary>
        /// Null until the user types one. It is set to "" after a second wrong password, so the
        /// next attempt starts without one.
        /// </summary>
        public string WritePwd { set; get; } = null;
        /// <summary>
        /// Shows the modal's own progress bar while EnterPwdHandle runs. Only the branch in Connect
        /// that reopens the modal resets it.
        /// </summary>
        private bool ShowPg { set; get; } = false;
        /// <summary>
        /// Validation rules for the password field; they are built in OnInitializedAsync because
        /// they need T for their messages.
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { set; get; }
        /// <summary>
        /// Passed unchanged to WriteBytebaseData on every write.
        /// </summary>
        private int FileType = 97;

        /// <summary>
        /// Builds three top-level pieces: a card with the port, file and write rows, the progress
        /// dialog, and the password modal. The sequence numbers are literals, each unique in this
        /// method, so the Blazor diff can match frames between renders. They must stay constants
        /// and not be computed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    // port row
                    text.OpenComponent<MxRow>(4);
                    // On medium screens each row's Md widths add up to 12 (3+4+2+3 here), so the
                    // empty columns push the controls toward the center. Sm of 12 stacks them full
                    // width on small screens.
                    text.AddAttribute(5, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(7);
                        row.AddAttribute(8, "Md", (StringNumber)3);
                        row.AddAttribute(9, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(10);
                        row.AddAttribute(11, "Md", (StringNumber)4);
                        row.AddAttribute(12, "Sm", (StringNumber)12);
                        row.AddAttribute(13, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenElement(14, "div");
                            col.AddAttribute(15, "class", "d-flex flex-row");

                            col.OpenComponent<MxSelect<VMItem, string, string>>(16);
                            // Filled by GetPortList. Each item's Label and Value are both the port
                            // name.
                            col.AddAttribute(17, "Items", comList);
                            col.AddAttribute(18, "ItemText", (Func<VMItem, string>)(u => u.Label));
                            col.AddAttribute(19, "ItemValue", (Func<VMItem, string>)(u => u.Value));
                            col.AddAttribute(20, "Label", T("Port"));
                            col.AddAttribute(21, "Dense", true);
                            col.AddAttribute(22, "Value", Com);
                            // Two-way binding for Com. The callback is created with this as
                            // receiver, so the page re-renders after a pick.
                            col.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
                            col.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => Com));
                            col.CloseComponent();

                            col.OpenComponent<MButton>(25);
                            col.AddAttribute(26, "Icon", true);
                            col.AddAttribute(27, "Color", "green");
                            // An EventCallback tied to this page re-renders after the handler
                            // returns, so the refreshed comList shows without an explicit
                            // StateHasChanged.
                            col.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                            col.AddAttribute(29, "ChildContent", (RenderFragment)(button =>
                            {
                                button.OpenComponent<MxIcon>(30);
                                button.AddAttribute(31, "ChildContent", (RenderFragment)(icon =>
                                {
                                    icon.AddContent(32, "iconfont mx-refresh");
                                }));
                                button.CloseComponent();
                            }));
                            col.CloseComponent();

                            col.CloseElement();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(33);
                        row.AddAttribute(34, "Md", (StringNumber)2);
                        row.AddAttribute(35, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(36);
                        row.AddAttribute(37, "Md", (StringNumber)3);
                        row.AddAttribute(38, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    text.CloseComponent();

                    // file row
                    text.OpenComponent<MxRow>(39);
                    text.AddAttribute(40, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(41, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(42);
                        row.AddAttribute(43, "Md", (StringNumber)3);
                        row.AddAttribute(44, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(45);
                        row.AddAttribute(46, "Md", (StringNumber)4);
                        row.AddAttribute(47, "Sm", (StringNumber)12);
                        row.AddAttribute(48, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxInput<string>>(49);
                            col.AddAttribute(50, "Label", T("binFilePath"));
                            col.AddAttribute(51, "Dense", true);
                            col.AddAttribute(52, "Value", FilePath);
                            // Two-way binding: a path typed by hand and a path chosen through
                            // SelectFile both land in FilePath.
                            col.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                            col.AddAttribute(54, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(55);
                        row.AddAttribute(56, "Md", (StringNumber)2);
                        row.AddAttribute(57, "Sm", (StringNumber)12);
                        row.AddAttribute(58, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(59);
                            col.AddAttribute(60, "Style", "margin-top:10px");
                            col.AddAttribute(61, "Color", "primary");
                            col.AddAttribute(62, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
                            col.AddAttribute(63, "ChildContent", (RenderFragment)(button =>
                            {
                                button.AddContent(64, T("SelectFile"));
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(65);
                        row.AddAttribute(66, "Md", (StringNumber)3);
                        row.AddAttribute(67, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    text.CloseComponent();

                    // write row
                    text.OpenComponent<MxRow>(68);
                    text.AddAttribute(69, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(70, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(71);
                        row.AddAttribute(72, "Md", (StringNumber)5);
                        row.AddAttribute(73, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(74);
                        row.AddAttribute(75, "Md", (StringNumber)2);
                        row.AddAttribute(76, "Sm", (StringNumber)12);
                        row.AddAttribute(77, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(78);
                            col.AddAttribute(79, "Style", "margin-top:10px");
                            col.AddAttribute(80, "Color", "primary");
                            col.AddAttribute(81, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Write));
                            col.AddAttribute(82, "ChildContent", (RenderFragment)(button =>
                            {
                                button.AddContent(83, T("11007"));
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(84);
                        row.AddAttribute(85, "Md", (StringNumber)5);
                        row.AddAttribute(86, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // progress dialog
            builder.OpenComponent<MxDialog>(87);
            // A persistent dialog does not close on an outside click, so it stays up until code
            // clears progDlg.
            builder.AddAttribute(88, "Persistent", true);
            builder.AddAttribute(89, "Width", (StringNumber)300);
            builder.AddAttribute(90, "Value", progDlg);
            builder.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
            builder.AddAttribute(92, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<MxCard>(93);
                dialog.AddAttribute(94, "Color", "primary");
                dialog.AddAttribute(95, "Dark", true);
                dialog.AddAttribute(96, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(97);
                    card.AddAttribute(98, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(99, ProgressTip);
                        text.OpenComponent<MxProgress>(100);
                        text.AddAttribute(101, "Color", "blue-grey");
                        text.AddAttribute(102, "Class", "mb-0");
                        text.AddAttribute(103, "Height", (StringNumber)20);
                        // Stops clicks on the bar, so only code can change Progress.
                        text.AddAttribute(104, "Style", "pointer-events: none;");
                        text.AddAttribute(105, "Value", Progress);
                        text.AddAttribute(106, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                        // The context is the bar's current value, shown as a whole percent such as
                        // "42%", because ShowReadProgress already rounds Progress.
                        text.AddAttribute(107, "ChildContent", (RenderFragment<double>)(context => progress =>
                        {
                            progress.OpenElement(108, "strong");
                            progress.AddContent(109, $"{context}%");
                            progress.CloseElement();
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // password dialog
            builder.OpenComponent<MxModal>(110);
            builder.AddAttribute(111, "Width", (StringNumber)500);
            builder.AddAttribute(112, "Title", T("Write"));
            builder.AddAttribute(113, "SaveText", "OK");
            builder.AddAttribute(114, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddAttribute(115, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddAttribute(116, "Value", PwdDialog);
            builder.AddAttribute(117, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
            builder.AddAttribute(118, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(119);
                modal.AddAttribute(120, "Elevation", (StringNumber)0);
                modal.AddAttribute(121, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(122);
                    card.AddAttribute(123, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxRow>(124);
                        text.AddAttribute(125, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                        text.AddAttribute(126, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxCol>(127);
                            row.AddAttribute(128, "Md", (StringNumber)6);
                            row.AddAttribute(129, "Sm", (StringNumber)4);
                            row.AddAttribute(130, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(131);
                                col.AddAttribute(132, "Style", "justify-content: flex-end;white-space:nowrap");
                                col.AddAttribute(133, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.AddContent(134, T("Pwd_FreqWrite"));
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();

                            row.OpenComponent<MxCol>(135);
                            row.AddAttribute(136, "Md", (StringNumber)6);
                            row.AddAttribute(137, "Sm", (StringNumber)8);
                            row.AddAttribute(138, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(139);
                                col.AddAttribute(140, "Style", "overflow:visible");
                                col.AddAttribute(141, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenComponent<MxTextField<string>>(142);
                                    // Switches between masked and plain input. The eye icon below
                                    // flips IsShowPwd, and the re-render after that callback swaps
                                    // both the type and the icon.
                                    header.AddAttribute(143, "Type", IsShowPwd ? "text" : "password");
                                    header.AddAttribute(144, "Label", "");
                                    header.AddAttribute(145, "Rules", Rules);
                                    header.AddAttribute(146, "Dense", true);
                                    header.AddAttribute(147, "SingleLine", true);
                                    header.AddAttribute(148, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsShowPwd = !IsShowPwd; }));
                                    header.AddAttribute(149, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                    header.AddAttribute(150, "Outlined", true);
                                    header.AddAttribute(151, "Style", "max-width:200px;min-width:200px;");
                                    header.AddAttribute(152, "Value", WritePwd);
                                    header.AddAttribute(153, "ValueChanged", EventCallback.Factory.Create<string>(this, value => WritePwd = value));
                                    header.AddAttribute(154, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
                                    header.CloseComponent();
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
                // Shown only during EnterPwdHandle. It is placed absolutely over the modal's body
                // and binds to the same Progress as the main dialog.
                if (ShowPg)
                {
                    modal.OpenComponent<MxProgress>(155);
                    modal.AddAttribute(156, "Color", "blue");
                    modal.AddAttribute(157, "Class", "mb-0");
                    modal.AddAttribute(158, "Height", (StringNumber)20);
                    modal.AddAttribute(159, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                    modal.AddAttribute(160, "Value", Progress);
                    modal.AddAttribute(161, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                    modal.AddAttribute(162, "ChildContent", (RenderFragment<double>)(context => progress =>
                    {
                        progress.OpenElement(163, "strong");
                        progress.AddContent(164, $"{context}%");
                        progress.CloseElement();
                    }));
                    modal.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Keeps the current FilePath when the picker returns null, for example when the user
        /// cancels.
        /// </summary>
        private async Task SelectFile()
        {
            var file = await FileService.SelectFile();
            if (file != null)
            {
                FilePath = file;
            }
        }

        /// <summary>
        /// The chosen port. OnInitializedAsync restores it from session storage key "Com", so it
        /// may name a port that is not in comList.
        /// </summary>
        public string Com { set; get; } = null;
        private IList<VMItem> comList = new List<VMItem>();



        /// <summary>
        /// Button handler. It stops with an error snackbar when the port or path is blank. Because
        /// it awaits the whole Task.Run, it finishes only after the handshake and the write have
        /// ended.
        /// </summary>
        private async Task Write()
        {
            if (string.IsNullOrWhiteSpace(Com))
            {
                await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
                return;
            }
            if (string.IsNullOrWhiteSpace(FilePath))
            {
                await ShowMsgInfo(T("SelectFile"), AlertTypes.Error);
                return;
            }
            // Spec and IsNeedPwd are read fresh from session storage on every write, so changes
            // made elsewhere in the session take effect here.
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;
                progDlg = true;
                // Task.Run takes the synchronous handshake off the render thread. Every UI update
                // inside it therefore uses InvokeAsync; the first one shows the "connecting" tip
                // before the handshake blocks.
                await Task.Run(async () =>
                {
                    await base.InvokeAsync(() => this.StateHasChanged());
                    await Connect(Com, spec, isNeedPwd);
                });
            }
            else
            {
                // With no Spec in session storage, no connection is attempted; only a HideMenu
                // message is dispatched.
                DispatchService.Dispatch(new()
                {
                    Entry = new VMMsgData(MsgType.HideMenu)
                });
            }
        }

        /// <summary>
        /// Handshakes with the device, then runs the write or picks one of three failure paths. It
        /// is called from Write, and from EnterPwdHandle after a password is entered.
        /// </summary>
        private async Task Connect(string com, string spec, bool isNeedPwd)
        {
            // The password sent to the device is derived from WritePwd through PasswordUtil. On
            // the first try WritePwd is null.
            var pwd = PasswordUtil.GetPwd("", WritePwd, false);
            // Called without await, so the handshake blocks the background task until it returns.
            var result = CpsService.HandShake(
                com,
                spec,
                pwd);
            // A null result counts as a failure and falls through to the final else branch.
            if (result != null && result.Success)
            {
                ProgressTip = T("Writing");
                await InvokeAsync(() => this.StateHasChanged());
                // Awaited, so Connect and its callers return only when the write has finished.
                // Progress, success and failure arrive through the ShowReadProgress callback.
                await CpsService.WriteBytebaseData(com, spec, FilePath, FileType, ShowReadProgress);
            }
            else
            {
                // Wrong password and none typed yet: the progress dialog is swapped for the
                // password modal, and OnSavePwd then retries through EnterPwdHandle.
                if (result != null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd") && String.IsNullOrEmpty(WritePwd))
                {
                    progDlg = false;
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(this.StateHasChanged);
                }
                else if (result != null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd"))
                {
                    WritePwd = "";
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        this.StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
                else
                {
                    // Any other failure, including a null result, closes the dialog and shows a
                    // generic connection error.
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        this.StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                }
            }
        }

        /// <summary>
        /// Builds the password rules, restores the last port from session storage and loads the
        /// port list once.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Each rule returns true or an error text. For example, "1234 5678" passes both rules,
            // "12ab" fails the digits rule, "123456789" fails the length rule, and null fails
            // both.
            this.Rules = new List<Func<string, StringBoolean>>
            {
                //密码
              value => (value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$")) ? true : T("InputIsNumber"),
              value =>(value != null && value.Length <= 8) ? true : T("Pwd_IsLessThan8")
            };
            this.Com = await SessionStorageSer.GetItem<string>("Com");
            this.GetPortList();
        }



        /// <summary>
        /// Save handler of the password modal.
        /// </summary>
        private async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }

        /// <summary>
        /// Closes the modal without connecting. WritePwd keeps whatever was typed.
        /// </summary>
        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Retries the connection with the password from the modal. It follows the same steps as
        /// Write, but shows progress in the modal's bar because progDlg is not reopened.
        /// </summary>
        private async Task EnterPwdHandle()
        {
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            // Renders the modal's progress bar before the blocking handshake starts.
            await InvokeAsync(StateHasChanged);
            // The port is taken from the page's Com property, the same one Write used.
            // So a port picked on this page is the one used on this path.
            var com = Com;
            // Re-read here because the retry can happen well after Write ran.
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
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
                DispatchService.Dispatch(new()
                {
                    Entry = new VMMsgData(MsgType.HideMenu)
                });
            }
            // Reached only after Connect returns, which includes the whole write, so the modal
            // stays open with its bar until then.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Rebuilds comList from the ports found now. It clears first, so ports that have gone away
        /// drop out, and it is safe to call repeatedly.
        /// </summary>
        public void GetPortList()
        {
            comList.Clear();
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
            }
            // Each port name is used as both label and value, so Com holds the raw port name.
            foreach (var item in SerialOperationStreamUtil.SerialCheck())
            {
                comList.Add(new VMItem(item, item));
            }
            var formatTime = string.Format(T("N小时前"), 23);
        }

        /// <summary>
        /// Handler for the refresh icon next to the port select.
        /// </summary>
        private void RefreshPort()
        {
            GetPortList();
        }



        /// <summary>
        /// Shows a snackbar that closes after 5000 ms.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Progress callback for WriteBytebaseData, called from the background task. It reacts to
        /// "Success", "Fail" and "Progress" and ignores any other status. p is the amount done and
        /// t the total.
        /// </summary>
        private async Task ShowReadProgress(string status, int p, int t)
        {
            switch (status)
            {
                case "Success":
                    {
                        // The dialog is closed on the render thread before the snackbar, so the
                        // success message is not hidden behind it.
                        await InvokeAsync(() =>
                        {
                            progDlg = false;
                            this.StateHasChanged();
                        });
                        await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                        // Dispatches a Ready message to listeners of the dispatch service once the
                        // write has succeeded.
                        DispatchService.Dispatch(new()
                        {
                            Entry = new VMMsgData(MsgType.Ready)
                        });
                        break;
                    }
                case "Fail":
                    {
                        // Only failure resets Progress; success leaves it at its last value until
                        // the next Write sets it to 0.
                        Progress = 0;
                        await InvokeAsync(() =>
                        {
                            progDlg = false;
                            this.StateHasChanged();
                        });
                        await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                        break;
                    }
                case "Progress":
                    {
                        // A p of zero or less is ignored, so the bar does not re-render with 0.
                        if (p > 0)
                        {
                            // p/t is turned into a whole percent. For example, 37 of 200 gives
                            // 18.5, which Math.Round rounds to even as 18, and Math.Ceiling keeps
                            // 18; 1 of 3 gives 33.33, which becomes 33.
                            Progress = Math.Ceiling(Math.Round(p / (double)t * 100, 0));
                            await InvokeAsync(() =>
                            {
                                this.StateHasChanged();
                            });
                        }
                        break;
                    }
            }
        }
    }
}
