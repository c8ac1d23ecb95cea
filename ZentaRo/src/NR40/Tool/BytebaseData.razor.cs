/*
 * A Blazor page that writes a binary file to a device over a serial port. The user picks a port
 * from a list built from the serial port check, chooses a file path, and presses the write button.
 * Write checks the inputs, reads "Spec" and "IsNeedPwd" from session storage and runs Connect on a
 * thread-pool task. Connect does a handshake with a password derived from WritePwd, then streams
 * the file through CpsService.WriteBytebaseData, which reports back through ShowReadProgress. A
 * rejected password opens a modal whose save button retries through EnterPwdHandle. The dialog
 * flags, Progress and ProgressTip are shared by the render tree and these background paths, so
 * every change is pushed through InvokeAsync with StateHasChanged.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using System.Text.RegularExpressions;
using CpsHelper;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using ZentaRo.Core;

namespace ZentaRo.Pages.NR40.Tool
{
    [Route("/NR40/BytebaseData")]
    public class BytebaseData : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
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


        /// <summary>
        /// Visibility of the persistent progress dialog. Write sets it true, and only code clears
        /// it: the failure branches of Connect and the Success and Fail cases of ShowReadProgress.
        /// </summary>
        public bool progDlg { get; set; }
        /// <summary>
        /// Percentage from 0 to 100, shared by the dialog's progress bar and the bar inside the
        /// password modal.
        /// </summary>
        private double Progress { get; set; }
        private string ProgressTip { get; set; }


        private string FilePath { get; set; }
        private int? FileType { get; set; } = 98;

        /// <summary>
        /// The tree is built by hand, so each sequence number is a fixed literal per call site.
        /// Each RenderColumn call uses four numbers, from its sequence to sequence+3, so the next
        /// literal starts four higher. For example, RenderColumn(row, 7, ...) takes 7 to 10 and the
        /// next column starts at 11; that column's content then starts at 15.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            // The card holds three rows: the port selector with its refresh button, the file path
            // with its select button, and the write button.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(4);
                    text.AddComponentParameter(5, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        // Columns without content are spacers. Their Md widths add up to 12 with
                        // the filled columns (3+4+2+3 here), so the row fills the grid on medium
                        // screens. Sm 12 stacks the columns on small screens.
                        RenderColumn(row, 7, 3, 12);
                        RenderColumn(row, 11, 4, 12, col =>
                        {
                            col.OpenElement(15, "div");
                            col.AddAttribute(16, "class", "d-flex flex-row");
                            col.OpenComponent<MxSelect<VMItem, string, string>>(17);
                            col.AddComponentParameter(18, "Items", comList);
                            col.AddComponentParameter(19, "ItemText", (Func<VMItem, string>)(u => u.Label));
                            col.AddComponentParameter(20, "ItemValue", (Func<VMItem, string>)(u => u.Value));
                            col.AddComponentParameter(21, "Label", T("Port"));
                            col.AddComponentParameter(22, "Dense", true);
                            // Two-way binding: the select shows Com, ValueChanged stores the
                            // user's choice back into Com, and ValueExpression names the bound
                            // property.
                            col.AddComponentParameter(23, "Value", Com);
                            col.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
                            col.AddComponentParameter(25, "ValueExpression", (Expression<Func<string>>)(() => Com));
                            col.CloseComponent();
                            col.OpenComponent<MButton>(26);
                            col.AddComponentParameter(27, "Icon", true);
                            col.AddComponentParameter(28, "Color", "green");
                            // RefreshPort builds the port list again, so ports plugged in after
                            // the page loaded can be selected.
                            col.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                            col.AddAttribute(30, "ChildContent", (RenderFragment)(button =>
                            {
                                button.OpenComponent<MxIcon>(31);
                                button.AddAttribute(32, "ChildContent", (RenderFragment)(icon => icon.AddContent(33, "iconfont mx-refresh")));
                                button.CloseComponent();
                            }));
                            col.CloseComponent();
                            col.CloseElement();
                        });
                        RenderColumn(row, 34, 2, 12);
                        RenderColumn(row, 38, 3, 12);
                    }));
                    text.CloseComponent();

                    text.OpenComponent<MxRow>(42);
                    text.AddComponentParameter(43, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(44, "ChildContent", (RenderFragment)(row =>
                    {
                        RenderColumn(row, 45, 3, 12);
                        RenderColumn(row, 49, 4, 12, col =>
                        {
                            col.OpenComponent<MxInput<string>>(53);
                            col.AddComponentParameter(54, "Label", T("binFilePath"));
                            col.AddComponentParameter(55, "Dense", true);
                            // FilePath can be typed here or filled by SelectFile; Write only
                            // checks that it is not blank.
                            col.AddComponentParameter(56, "Value", FilePath);
                            col.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                            col.AddComponentParameter(58, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                            col.CloseComponent();
                        });
                        RenderColumn(row, 59, 2, 12, col =>
                        {
                            col.OpenComponent<MxButton>(63);
                            col.AddComponentParameter(64, "Style", "margin-top:10px");
                            col.AddComponentParameter(65, "Color", "primary");
                            col.AddComponentParameter(66, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
                            col.AddAttribute(67, "ChildContent", (RenderFragment)(button => button.AddContent(68, T("SelectFile"))));
                            col.CloseComponent();
                        });
                        RenderColumn(row, 69, 3, 12);
                    }));
                    text.CloseComponent();

                    text.OpenComponent<MxRow>(73);
                    text.AddAttribute(74, "ChildContent", (RenderFragment)(row =>
                    {
                        RenderColumn(row, 75, 5, 12);
                        RenderColumn(row, 79, 2, 12, col =>
                        {
                            col.OpenComponent<MxButton>(83);
                            col.AddComponentParameter(84, "Style", "margin-top:10px");
                            col.AddComponentParameter(85, "Color", "primary");
                            // The lambda returns Write's task, so the callback awaits the whole
                            // write before the event is done.
                            col.AddComponentParameter(86, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Write()));
                            col.AddAttribute(87, "ChildContent", (RenderFragment)(button => button.AddContent(88, T("11007"))));
                            col.CloseComponent();
                        });
                        RenderColumn(row, 89, 5, 12);
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // Persistent means a click outside does not close the dialog; it closes only when code
            // sets progDlg to false.
            builder.OpenComponent<MxDialog>(93);
            builder.AddComponentParameter(94, "Persistent", true);
            builder.AddComponentParameter(95, "Width", (StringNumber)300);
            builder.AddComponentParameter(96, "Value", progDlg);
            builder.AddComponentParameter(97, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
            builder.AddAttribute(98, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<MxCard>(99);
                dialog.AddComponentParameter(100, "Color", "primary");
                dialog.AddComponentParameter(101, "Dark", true);
                dialog.AddAttribute(102, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(103);
                    card.AddAttribute(104, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(105, ProgressTip);
                        text.OpenComponent<MxProgress>(106);
                        text.AddComponentParameter(107, "Color", "blue-grey");
                        text.AddComponentParameter(108, "Class", "mb-0");
                        text.AddComponentParameter(109, "Height", (StringNumber)20);
                        text.AddComponentParameter(110, "Style", "pointer-events: none;");
                        text.AddComponentParameter(111, "Value", Progress);
                        text.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                        text.AddAttribute(113, "ChildContent", (RenderFragment<double>)PercentContent);
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // The password modal: saving runs OnSavePwd, which retries the connection, and
            // cancelling just closes the modal.
            builder.OpenComponent<MxModal>(114);
            builder.AddComponentParameter(115, "Width", (StringNumber)500);
            builder.AddComponentParameter(116, "Title", T("Write"));
            builder.AddComponentParameter(117, "SaveText", "OK");
            builder.AddComponentParameter(118, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddComponentParameter(119, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddComponentParameter(120, "Value", PwdDialog);
            builder.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
            builder.AddAttribute(122, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(123);
                modal.AddComponentParameter(124, "Elevation", (StringNumber)0);
                modal.AddAttribute(125, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(126);
                    card.AddAttribute(127, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxRow>(128);
                        text.AddComponentParameter(129, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                        text.AddAttribute(130, "ChildContent", (RenderFragment)(row =>
                        {
                            RenderColumn(row, 131, 6, 4, col =>
                            {
                                col.OpenComponent<MxSubheader>(135);
                                col.AddComponentParameter(136, "Style", "justify-content: flex-end;white-space:nowrap");
                                col.AddAttribute(137, "ChildContent", (RenderFragment)(header => header.AddContent(138, T("Pwd_FreqWrite"))));
                                col.CloseComponent();
                            });
                            RenderColumn(row, 139, 6, 8, col =>
                            {
                                col.OpenComponent<MxSubheader>(143);
                                col.AddComponentParameter(144, "Style", "overflow:visible");
                                col.AddAttribute(145, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenComponent<MxTextField<string>>(146);
                                    // IsShowPwd switches the field between plain text and masked
                                    // input, and the append icon toggles it.
                                    header.AddComponentParameter(147, "Type", IsShowPwd ? "text" : "password");
                                    header.AddComponentParameter(148, "Label", "");
                                    // Rules accept only digits or whitespace, up to 8 characters;
                                    // see OnInitializedAsync.
                                    header.AddComponentParameter(149, "Rules", Rules);
                                    header.AddComponentParameter(150, "Dense", true);
                                    header.AddComponentParameter(151, "SingleLine", true);
                                    header.AddComponentParameter(152, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsShowPwd = !IsShowPwd; }));
                                    header.AddComponentParameter(153, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                    header.AddComponentParameter(154, "Outlined", true);
                                    header.AddComponentParameter(155, "Style", "max-width:200px;min-width:200px;");
                                    header.AddComponentParameter(156, "Value", WritePwd);
                                    header.AddComponentParameter(157, "ValueChanged", EventCallback.Factory.Create<string>(this, value => WritePwd = value));
                                    header.AddComponentParameter(158, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
                                    header.CloseComponent();
                                }));
                                col.CloseComponent();
                            });
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
                // ShowPg shows a progress bar inside the modal during a retry, placed absolutely
                // over the modal's content.
                if (ShowPg)
                {
                    modal.OpenComponent<MxProgress>(159);
                    modal.AddComponentParameter(160, "Color", "blue");
                    modal.AddComponentParameter(161, "Class", "mb-0");
                    modal.AddComponentParameter(162, "Height", (StringNumber)20);
                    modal.AddComponentParameter(163, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                    modal.AddComponentParameter(164, "Value", Progress);
                    modal.AddComponentParameter(165, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                    modal.AddAttribute(166, "ChildContent", (RenderFragment<double>)PercentContent);
                    modal.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens an MxCol with the given Md and Sm widths and optional content. It uses sequence
        /// numbers from sequence to sequence+3, so callers space their literals by four even when
        /// content is null.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, int sequence, StringNumber md, StringNumber sm, RenderFragment content = null)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", md);
            builder.AddComponentParameter(sequence + 2, "Sm", sm);
            if (content != null)
            {
                builder.AddAttribute(sequence + 3, "ChildContent", content);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the progress value in bold with a percent sign, e.g. 42 becomes "42%".
        /// ShowReadProgress stores whole numbers, so no decimals normally appear.
        /// </summary>
        private static RenderFragment PercentContent(double context) => builder =>
        {
            builder.OpenElement(0, "strong");
            builder.AddContent(1, $"{context}%");
            builder.CloseElement();
        };

        /// <summary>
        /// A null path, which SelectFile returns when no file is picked, leaves the current
        /// FilePath as it was.
        /// </summary>
        private async Task SelectFile()
        {
            var path = await FileService.SelectFile();
            if (path != null)
            {
                FilePath = path;
            }
        }
        /// <summary>
        /// Visibility of the password modal. Connect opens it when the device rejects an empty
        /// password, and EnterPwdHandle or cancel closes it.
        /// </summary>
        private bool PwdDialog {  get; set; }

        private async Task Write()
        {

            // The port is checked first, so a user missing both inputs sees only the port message.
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
            // Without a "Spec" in session storage no connection is tried; instead a NeedConnect
            // message is dispatched for other listeners. Com is known to be non-blank at this
            // point.
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec) )
            {
                ProgressTip = T("IsConnecting");
                Progress = 0.0;
                progDlg = true;
                // Connect runs on the thread pool, off the render context. Its state changes
                // therefore go through InvokeAsync, and the last StateHasChanged shows whatever
                // state Connect left.
                await Task.Run(async () =>
                {
                    await Connect(Com, spec, isNeedPwd);
                    await InvokeAsync(() => StateHasChanged());
                });
            }
            else
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.NeedConnect) });
            }
        }

        /// <summary>
        /// Connect has three outcomes. A successful handshake starts the write. A handshake
        /// rejected for a wrong password either asks for a password or reports failure. Any other
        /// result, including a null one, closes the dialog and reports that the connection failed.
        /// </summary>
        private async Task Connect(string com, string spec, bool isNeedPwd)
        {
            var writePwd = PasswordUtil.GetPwd("", WritePwd, false);
            // The handshake is a synchronous call, which is one reason the callers run Connect
            // inside Task.Run.
            var res = CpsService.HandShake(com, spec, writePwd);
            if (res != null && res.Success)
            {

                // ProgressTip is changed from the connecting text to the writing text before the
                // write starts, so the open dialog relabels itself.
                ProgressTip = T("Writing");
                //更新Dialog状态
                await InvokeAsync(() => StateHasChanged());
                // ShowReadProgress gets status callbacks during the write and closes the dialog on
                // "Success" or "Fail".
                await CpsService.WriteBytebaseData(com, spec, FilePath, 98, ShowReadProgress);
            }
            else if (res != null && !res.Success && res.Msg.Equals("Handle_IsErrorPwd"))
            {
                // When no password was typed, the progress dialog is swapped for the password
                // modal. ShowPg is false, so the modal opens without its progress bar.
                if (string.IsNullOrEmpty(WritePwd))
                {
                    progDlg = false;
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(StateHasChanged);
                }
                else
                {
                    //更新Dialog状态
                    WritePwd = "";
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
            }
            else
            {
                //更新Dialog状态
                
                await InvokeAsync(() =>
                {
                    // A failed or missing handshake result closes the dialog before the snackbar
                    // reports the failure.
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Builds the validation rules, restores the port saved in session storage and lists the
        /// ports that exist now. The restored Com may name a port that is not in the list.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Each rule returns true or a localized message. The regex accepts digits and
            // whitespace, including the empty string, and null fails both rules. For example,
            // "1234" passes both, "123456789" fails only the length rule, and "12a" fails only the
            // digit rule.
            Rules = new List<Func<string, StringBoolean>>(){ value => (
                 value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$") ? true : T("InputIsNumber")
            ),value=> (
                 value != null && value.Length<=8 ? true : T("Pwd_IsLessThan8")
            )};
            Com = await SessionStorageSer.GetItem<string>("Com");
            GetPortList();
        }

        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
        public string Com { get; set; }
        /// <summary>
        /// Port items whose label and value are both the port name. GetPortList clears and refills
        /// this same list, so the select keeps its reference.
        /// </summary>
        private IList<VMItem> comList = new List<VMItem>();

        #region Pwd窗口
        private async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }

        /// <summary>
        /// Cancelling closes the modal without connecting. The text in WritePwd is kept for the
        /// next attempt.
        /// </summary>
        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }
        /// <summary>
        /// Retry after the user types a password. ShowPg shows the progress bar inside the
        /// still-open password modal while connecting. The port is taken from the page's selection,
        /// as in Write.
        /// </summary>
        private async Task EnterPwdHandle()
        {
            // The progress bar inside the modal is shown and reset before connecting, while the
            // modal stays open.
            await InvokeAsync(() =>
            {
                ShowPg = true;
                //更新Dialog状态
                Progress = 0.0;
                ProgressTip = T("IsConnecting");
                StateHasChanged();
            });
            // The port comes from the page's current selection, not from storage.
            var com = Com;
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0.0;
                // As in Write, Connect runs on the thread pool. During this retry the write
                // progress shows in the modal's bar, because the modal stays open until Connect
                // returns.
                await Task.Run(async () =>
                {
                    await Connect(com, spec, isNeedPwd);
                    await InvokeAsync(() => StateHasChanged());
                });
            }
            else
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.NeedConnect) });
            }
            // The modal is closed after Connect finishes, whatever the outcome.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }

        #endregion
        /// <summary>
        /// 获取com口集合
        /// </summary>
        public void GetPortList()
        {
            // The list is emptied first so that ports that have vanished drop out; an empty check
            // result leaves an empty select.
            comList.Clear();
            // The serial helper is created once and kept in the field. The port names themselves
            // come from the static SerialCheck.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
            }
            var comlist = SerialOperationStreamUtil.SerialCheck();
            foreach (var item in comlist)
            {
                comList.Add(new VMItem(item, item));
            }
        }
        /// <summary>
        /// 刷新Com口
        /// </summary>
        private void RefreshPort()
        {
            GetPortList();
        }
        private SerialOperationStreamUtil serial;
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Messages stay on screen for 5000 milliseconds.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Callback for the write. status is "Success", "Fail" or "Progress", and p and t are the
        /// done and total counts used for the percentage. Other statuses are ignored.
        /// </summary>
        private async Task ShowReadProgress(string status, int p, int t)
        {
            switch (status)
            {
                case "Success":
                    //停止更新
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    // Besides the snackbar, a WriteSuccess message is dispatched so that
                    // subscribers elsewhere can react to the finished write.
                    DispatchService.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.WriteSuccess) });
                    break;
                case "Fail":
                    // Progress is reset only on failure. On success the dialog closes with the bar
                    // still at its last value, and Write or EnterPwdHandle resets it before the
                    // next run.
                    Progress = 0.0;

                    //停止更新
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                    break;
                case "Progress":
                    //更新Progress
                    if (p > 0)
                    {
                        // Updates are skipped while p is 0, so the bar stays at 0 until data
                        // moves. For example, p=37 and t=120 give 30.83, which Round makes 31;
                        // Ceiling leaves a whole number unchanged.
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100));
                        await InvokeAsync(() => StateHasChanged());
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Toggled by the eye icon in the password field; it also picks that icon.
        /// </summary>
        public bool IsShowPwd { get; set; }
        /// <summary>
        /// Typed in the password modal and read by Connect for the handshake. Connect clears it
        /// after the device rejects it.
        /// </summary>
        public string WritePwd { get; set; }
        /// <summary>
        /// 频率密码不正确时显示的进度条
        /// </summary>
        private bool ShowPg { get; set; }
    }
}
