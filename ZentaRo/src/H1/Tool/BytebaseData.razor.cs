/*
 * Blazor page that writes a chosen binary file to a device over a serial port, with a progress
 * dialog and a password modal. Write checks the port and file path, reads Spec and IsNeedPwd from
 * session storage, opens the dialog and runs Connect on a pool thread. Connect handshakes with a
 * password built from WritePwd. On success it streams the file through CpsService, and
 * ShowReadProgress turns status callbacks into progress and messages. When the device rejects an
 * empty password, Connect opens the modal instead, and OnSavePwd retries through EnterPwdHandle.
 * All of these methods read and change the same shared fields: Progress, ProgressTip, progDlg,
 * PwdDialog, ShowPg and WritePwd.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Components;
using ZentaRo.Core;
using Masa.Blazor.Presets;

namespace ZentaRo.Pages.H1.Tool
{
    /// <summary>
    /// The page is served at this path, and all of its markup comes from the hand-written
    /// BuildRenderTree override below.
    /// </summary>
    [Route("/H1/BytebaseData")]
    public class BytebaseData : Mxl.Web.Global.ProComponentBase
    {
        [Inject] UtilService UtilSer { get; set; }
        /// <summary>
        /// Supplies the file picker used by SelectFile; a null result is treated as no selection.
        /// </summary>
        [Inject] AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        /// <summary>
        /// Broadcasts VMMsgData messages to other listeners: XmlValid when port or spec is missing,
        /// and ReadSuccess after a successful write.
        /// </summary>
        [Inject] Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        /// <summary>
        /// Session storage is the source of the initial Com value and of the Spec and IsNeedPwd
        /// values read before each connection attempt.
        /// </summary>
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }

        private int? FileType { get; set; } = 98;
        /// <summary>
        /// Backing list for the port select; GetPortList clears and refills this same instance, so
        /// refreshing never duplicates entries.
        /// </summary>
        IList<VMItem> comList = new List<VMItem>();
        /// <summary>
        /// Bound to the persistent progress dialog. Write sets it true before connecting; it is
        /// cleared on handshake failure and when ShowReadProgress gets a Success or Fail status.
        /// </summary>
        public bool progDlg { get; set; }
        /// <summary>
        /// Percentage value shared by both progress bars, the one in the dialog and the one
        /// overlaid on the password modal.
        /// </summary>
        private double Progress { get; set; }
        private string ProgressTip { get; set; }
        private string FilePath { get; set; }
        /// <summary>
        /// Visibility of the password modal. Connect opens it when the handshake reports a password
        /// error and no password has been entered yet.
        /// </summary>
        private bool PwdDialog { get; set; }
        public bool IsShowPwd { get; set; }
        /// <summary>
        /// Password text from the modal. Connect turns it into the handshake password through
        /// PasswordUtil.GetPwd and clears it after a rejected attempt.
        /// </summary>
        public string WritePwd { get; set; }
        /// <summary>
        /// Shows the extra progress bar inside the password modal; EnterPwdHandle turns it on when
        /// the user confirms a password.
        /// </summary>
        private bool ShowPg { get; set; }
        /// <summary>
        /// Validation rules for the password field, assigned in OnInitializedAsync.
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        /// <summary>
        /// Name of the selected serial port, two-way bound to the select and seeded from session
        /// storage on init.
        /// </summary>
        public string Com { get; set; }

        /// <summary>
        /// Builds three top-level parts: a card with rows for the port, the file and the write
        /// button, then the progress dialog, then the password modal. Sequence numbers are fixed
        /// per call site so the renderer can diff frames, so keep them constant when editing and
        /// never reuse one for a different node.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(cardText =>
                {
                    cardText.OpenComponent<MxRow>(4);
                    // The first two rows use 3+4+2+3 = 12 medium columns; the empty outer columns
                    // act as spacers that keep the inputs centred.
                    cardText.AddComponentParameter(5, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    cardText.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(7);
                        row.AddComponentParameter(8, "Md", (StringNumber)3);
                        row.AddComponentParameter(9, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        // The port select and the refresh button sit side by side because the
                        // wrapping div is a flex row.
                        row.OpenComponent<MxCol>(11);
                        row.AddComponentParameter(12, "Md", (StringNumber)4);
                        row.AddComponentParameter(13, "Sm", (StringNumber)12);
                        row.AddAttribute(14, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenElement(15, "div");
                            col.AddAttribute(16, "class", "d-flex flex-row");
                            col.OpenComponent<MxSelect<VMItem, string, string>>(17);
                            col.AddComponentParameter(18, "Items", comList);
                            col.AddComponentParameter(19, "ItemText", new Func<VMItem, string>(u => u.Label));
                            col.AddComponentParameter(20, "ItemValue", new Func<VMItem, string>(u => u.Value));
                            col.AddComponentParameter(21, "Label", T("Port"));
                            col.AddComponentParameter(22, "Outlined", true);
                            col.AddComponentParameter(23, "Value", Com);
                            // ValueChanged writes the picked port back into Com, and
                            // ValueExpression points at the same property, completing the two-way
                            // binding.
                            col.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
                            col.AddComponentParameter(25, "ValueExpression", (Expression<Func<string>>)(() => Com));
                            col.CloseComponent();
                            col.OpenComponent<MButton>(27);
                            col.AddComponentParameter(28, "Icon", true);
                            col.AddComponentParameter(29, "Color", "green");
                            // The refresh button rebuilds comList from the ports present now, via
                            // RefreshPort and GetPortList.
                            col.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                            col.AddAttribute(31, "ChildContent", (RenderFragment)(button =>
                            {
                                button.OpenComponent<MxIcon>(32);
                                button.AddAttribute(33, "ChildContent", (RenderFragment)(icon =>
                                {
                                    // The icon content is a font class name string, not visible
                                    // text.
                                    icon.AddContent(34, "iconfont mx-refresh");
                                }));
                                button.CloseComponent();
                            }));
                            col.CloseComponent();
                            col.CloseElement();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(36);
                        row.AddComponentParameter(37, "Md", (StringNumber)2);
                        row.AddComponentParameter(38, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(40);
                        row.AddComponentParameter(41, "Md", (StringNumber)3);
                        row.AddComponentParameter(42, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    cardText.CloseComponent();

                    cardText.OpenComponent<MxRow>(44);
                    cardText.AddComponentParameter(45, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    cardText.AddAttribute(46, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(47);
                        row.AddComponentParameter(48, "Md", (StringNumber)3);
                        row.AddComponentParameter(49, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(51);
                        row.AddComponentParameter(52, "Md", (StringNumber)4);
                        row.AddComponentParameter(53, "Sm", (StringNumber)12);
                        row.AddAttribute(54, "ChildContent", (RenderFragment)(col =>
                        {
                            // The path can be typed by hand or filled in by SelectFile; either way
                            // it ends up in FilePath, which Write checks.
                            col.OpenComponent<MxInput<string>>(55);
                            col.AddComponentParameter(56, "Label", T("binFilePath"));
                            col.AddComponentParameter(57, "Outlined", true);
                            col.AddComponentParameter(58, "Value", FilePath);
                            col.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                            col.AddComponentParameter(60, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(62);
                        row.AddComponentParameter(63, "Md", (StringNumber)2);
                        row.AddComponentParameter(64, "Sm", (StringNumber)12);
                        row.AddAttribute(65, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(66);
                            col.AddComponentParameter(67, "Style", "margin-top:10px");
                            col.AddComponentParameter(68, "Color", "primary");
                            col.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
                            col.AddAttribute(70, "ChildContent", (RenderFragment)(button =>
                            {
                                button.AddContent(71, T("SelectFile"));
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(73);
                        row.AddComponentParameter(74, "Md", (StringNumber)3);
                        row.AddComponentParameter(75, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    cardText.CloseComponent();

                    cardText.OpenComponent<MxRow>(77);
                    // The third row uses 5+2+5 = 12 columns, so the single write button is
                    // centred.
                    cardText.AddAttribute(78, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(79);
                        row.AddComponentParameter(80, "Md", (StringNumber)5);
                        row.AddComponentParameter(81, "Sm", (StringNumber)12);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(83);
                        row.AddComponentParameter(84, "Md", (StringNumber)2);
                        row.AddComponentParameter(85, "Sm", (StringNumber)12);
                        row.AddAttribute(86, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(87);
                            col.AddComponentParameter(88, "Style", "margin-top:10px");
                            col.AddComponentParameter(89, "Color", "primary");
                            // The lambda drops the mouse event args because Write takes no
                            // parameters.
                            col.AddComponentParameter(90, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Write()));
                            col.AddAttribute(91, "ChildContent", (RenderFragment)(button =>
                            {
                                button.AddContent(92, T("11007"));
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(94);
                        row.AddComponentParameter(95, "Md", (StringNumber)5);
                        row.AddComponentParameter(96, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    cardText.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // Persistent keeps the dialog open on outside clicks, so it closes only when code sets
            // progDlg to false.
            builder.OpenComponent<MxDialog>(98);
            builder.AddComponentParameter(99, "Persistent", true);
            builder.AddComponentParameter(100, "Width", (StringNumber)300);
            builder.AddComponentParameter(101, "Value", progDlg);
            builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
            builder.AddAttribute(103, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<MxCard>(104);
                dialog.AddComponentParameter(105, "Color", "primary");
                dialog.AddComponentParameter(106, "Dark", true);
                dialog.AddAttribute(107, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(108);
                    card.AddAttribute(109, "ChildContent", (RenderFragment)(cardText =>
                    {
                        // ProgressTip switches between the IsConnecting and Writing texts while
                        // Connect runs.
                        cardText.AddContent(110, ProgressTip);
                        cardText.OpenComponent<MxProgress>(112);
                        cardText.AddComponentParameter(113, "Color", "blue-grey");
                        cardText.AddComponentParameter(114, "Class", "mb-0");
                        cardText.AddComponentParameter(115, "Height", (StringNumber)20);
                        // pointer-events none stops clicks on the bar from changing its value.
                        cardText.AddComponentParameter(116, "Style", "pointer-events: none;");
                        cardText.AddComponentParameter(117, "Value", Progress);
                        cardText.AddComponentParameter(118, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                        // The bar's child template shows its current value as a percentage, e.g. a
                        // value of 42 renders as "42%".
                        cardText.AddAttribute(119, "ChildContent", (RenderFragment<double>)(context => progress =>
                        {
                            progress.OpenElement(120, "strong");
                            progress.AddContent(121, $"{context}%");
                            progress.CloseElement();
                        }));
                        cardText.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // Password modal; its OK button runs OnSavePwd, which retries the connection, and
            // Cancel runs OnCancelPwd, which only closes it.
            builder.OpenComponent<MxModal>(123);
            builder.AddComponentParameter(124, "Width", (StringNumber)500);
            builder.AddComponentParameter(125, "Title", T("Write"));
            builder.AddComponentParameter(126, "SaveText", "OK");
            builder.AddComponentParameter(127, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddComponentParameter(128, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddComponentParameter(129, "Value", PwdDialog);
            builder.AddComponentParameter(130, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
            builder.AddAttribute(131, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(132);
                modal.AddComponentParameter(133, "Elevation", (StringNumber)0);
                modal.AddAttribute(134, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(135);
                    card.AddAttribute(136, "ChildContent", (RenderFragment)(cardText =>
                    {
                        cardText.OpenComponent<MxRow>(137);
                        cardText.AddComponentParameter(138, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                        cardText.AddAttribute(139, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxCol>(140);
                            row.AddComponentParameter(141, "Md", (StringNumber)6);
                            row.AddComponentParameter(142, "Sm", (StringNumber)4);
                            row.AddAttribute(143, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(144);
                                col.AddComponentParameter(145, "Style", "justify-content: flex-end;white-space:nowrap");
                                col.AddAttribute(146, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.AddContent(147, T("Pwd_FreqWrite"));
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();

                            row.OpenComponent<MxCol>(149);
                            row.AddComponentParameter(150, "Md", (StringNumber)6);
                            row.AddComponentParameter(151, "Sm", (StringNumber)8);
                            row.AddAttribute(152, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(153);
                                col.AddComponentParameter(154, "Style", "overflow:visible");
                                col.AddAttribute(155, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenComponent<MxTextField<string>>(156);
                                    // IsShowPwd switches the field between plain and masked input;
                                    // the append icon below toggles it, and the next render
                                    // applies both type and icon.
                                    header.AddComponentParameter(157, "Type", IsShowPwd ? "text" : "password");
                                    header.AddComponentParameter(158, "Label", "");
                                    header.AddComponentParameter(159, "Rules", Rules);
                                    header.AddComponentParameter(160, "Dense", true);
                                    header.AddComponentParameter(161, "SingleLine", true);
                                    header.AddComponentParameter(162, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsShowPwd = !IsShowPwd));
                                    header.AddComponentParameter(163, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                    header.AddComponentParameter(164, "Outlined", true);
                                    header.AddComponentParameter(165, "Style", "max-width:200px;min-width:200px;");
                                    header.AddComponentParameter(166, "Value", WritePwd);
                                    header.AddComponentParameter(167, "ValueChanged", EventCallback.Factory.Create<string>(this, value => WritePwd = value));
                                    header.AddComponentParameter(168, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
                                    header.CloseComponent();
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();
                        }));
                        cardText.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
                // While EnterPwdHandle retries, this bar is drawn absolutely over the modal in
                // place of the separate dialog, which stays closed on that path.
                if (ShowPg)
                {
                    modal.OpenComponent<MxProgress>(169);
                    modal.AddComponentParameter(170, "Color", "blue");
                    modal.AddComponentParameter(171, "Class", "mb-0");
                    modal.AddComponentParameter(172, "Height", (StringNumber)20);
                    modal.AddComponentParameter(173, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                    modal.AddComponentParameter(174, "Value", Progress);
                    modal.AddComponentParameter(175, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                    modal.AddAttribute(176, "ChildContent", (RenderFragment<double>)(context => progress =>
                    {
                        progress.OpenElement(177, "strong");
                        progress.AddContent(178, $"{context}%");
                        progress.CloseElement();
                    }));
                    modal.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// A cancelled pick returns null and leaves any earlier path in place.
        /// </summary>
        async Task SelectFile()
        {
            string res = await FileService.SelectFile();
            if (res != null)
            {
                FilePath = res;
            }
        }
        /// <summary>
        /// Entry point of the write button. The port is checked before the path, each failure shows
        /// its own snackbar and returns early, and nothing is sent to the device.
        /// </summary>
        async Task Write()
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
            // Spec must already be in session storage; if it is empty, no connection is tried and
            // XmlValid is dispatched instead.
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");

            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;
                // The flags are only set here. The dialog actually appears when Connect's first
                // InvokeAsync(StateHasChanged) renders.
                progDlg = true;
                // Task.Run keeps the synchronous HandShake call off the render thread. Every UI
                // update inside Connect therefore goes back through InvokeAsync.
                await Task.Run(async () => await Connect(Com, spec, isNeedPwd));
            }
            else
            {
                DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>()
                {
                    Entry = new VMMsgData(MsgType.XmlValid)
                });
            }
        }

        /// <summary>
        /// Ends in one of four ways: a successful handshake followed by the write; a password error
        /// with no password entered, which opens the modal; a password error with a password
        /// entered, which clears it and reports failure; or any other failure, including a null
        /// result.
        /// </summary>
        async Task Connect(string com, string spec, bool isNeedPwd)
        {
            await InvokeAsync(StateHasChanged);
            // On a first attempt WritePwd is usually empty, so the device's response decides
            // whether the modal is needed.
            var pwd = PasswordUtil.GetPwd("",WritePwd, false);
            var res = CpsService.HandShake(com, spec, pwd);
            if (res != null && res.Success)
            {
                // The tip changes to Writing only after the handshake succeeds, so the dialog
                // shows which stage failed or is running.
                ProgressTip = T("Writing");
                await InvokeAsync(StateHasChanged);

                // The write is awaited here, but its outcome is reported through the
                // ShowReadProgress callback, which also closes the dialog.
                await CpsService.WriteBytebaseData(com, spec, FilePath, 98, ShowReadProgress);

            }
            else if(res != null && !res.Success && res.Msg.Equals(nameof(LangKey.Handle_IsErrorPwd)) && string.IsNullOrEmpty(WritePwd)){
                // No password has been given yet, so the progress dialog and the modal bar are
                // hidden and the modal opens to ask for one.
                progDlg = false;
                ShowPg = false;
                PwdDialog = true;
                await InvokeAsync(StateHasChanged);
            }
            else if (res != null && !res.Success && res.Msg.Equals(nameof(LangKey.Handle_IsErrorPwd)))
            {
                // Clearing the rejected password means the next Write starts again with an empty
                // one. If the device still asks for a password, that attempt reaches the modal
                // branch above.
                WritePwd = "";

                await InvokeAsync(() =>
                {
                    // The flag change and the render run together on the renderer's dispatcher,
                    // because Connect runs on a pool thread.
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
            }
            else
            {
                // Any other result, including a null handshake response, closes the dialog and
                // reports a general connection failure.
                await InvokeAsync(() =>
                {
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
        }
        /// <summary>
        /// Sets the password rules, restores the last port and fills the port list. For the rules,
        /// "12 34" passes both; "12a" fails with InputIsNumber; "123456789" fails the length rule;
        /// null fails both; an empty string passes both.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => value != null && System.Text.RegularExpressions.Regex.IsMatch(value, @"^(?:[0-9\s]*)$") ? true : T("InputIsNumber"),
                value => value != null && value.Length<=8 ? true : T("Pwd_IsLessThan8")
            };
            // The stored port is restored before the list is built, so the select shows it as the
            // current value if it matches an item.
            Com = await SessionStorageSer.GetItem<string>("Com");
            GetPortList();
        }


        async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }
        /// <summary>
        /// Only the modal is closed here; Connect already closed the progress dialog before opening
        /// the modal.
        /// </summary>
        void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Repeats Write's connection steps with the password just entered. Progress shows in the
        /// modal's own bar instead of the dialog, and the modal closes only after Connect,
        /// including any write, has returned.
        /// </summary>
        async Task EnterPwdHandle()
        {
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            await InvokeAsync(StateHasChanged);
            // The port comes from the Com field. Spec and the password flag are read from
            // session storage.
            var com = Com;
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");

            // The modal does not check the port again, so an empty Com or Spec leads to the
            // XmlValid dispatch instead of a connection.
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;
                await Task.Run(async () => await Connect(com, spec, isNeedPwd));
            }
            else
            {
                DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>()
                {
                    Entry = new VMMsgData(MsgType.XmlValid)
                });
            }
            // The modal closes whatever the outcome; failures have already shown their own
            // snackbar inside Connect.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Fills the port select with the serial ports found now. Each port name is used as both
        /// label and value, so Com holds the raw port name.
        /// </summary>
        public void GetPortList()
        {
            comList.Clear();
            if (serial == null)
            {
                // The helper instance is created only on the first call and kept in the serial
                // field for the page's lifetime.
                serial = new SerialOperationStreamUtil();
            }
            // The port list comes from the static SerialCheck call, not from the serial instance.
            var ports = SerialOperationStreamUtil.SerialCheck();
            foreach (var item in ports)
            {
                comList.Add(new VMItem(item, item));
            }
        }
        private void RefreshPort()
        {
            GetPortList();
        }

        /// <summary>
        /// Shared wrapper that queues a snackbar with the given text and alert type.
        /// </summary>
        private Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }

        SerialOperationStreamUtil serial;
        /// <summary>
        /// Progress callback from WriteBytebaseData. status is compared with the names of
        /// HandshakeStatus members, p and t are the done and total counts, and any other status
        /// value is ignored.
        /// </summary>
        private async Task ShowReadProgress(string? status, int p, int t)
        {
            switch (status)
            {
                // On success the dialog closes, the user is told, and ReadSuccess is dispatched so
                // other listeners can react.
                case nameof(HandshakeStatus.Success):
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>()
                    {
                        Entry = new VMMsgData(MsgType.ReadSuccess)
                    });
                    break;
                case nameof(HandshakeStatus.Fail):
                    // Resetting to 0 means the next attempt does not start from the failed run's
                    // last percentage.
                    Progress = 0;
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });

                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                    break;
                case nameof(HandshakeStatus.Progress):
                    // Updates with p at 0 are skipped. For example p=37 and t=120 give 30.83,
                    // which rounds to 31; since Math.Round already returns a whole number, Ceiling
                    // leaves 31.
                    if (p > 0)
                    {
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100));
                        await InvokeAsync(StateHasChanged);
                    }
                    break;
            }
        }
    }
}
