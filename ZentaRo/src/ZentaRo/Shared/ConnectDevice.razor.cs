/*
 * Shows a modal for choosing a serial port and a radio specification, then connects to the radio
 * and reads or writes its memory. ShowDlg fills the port list and opens the modal, and its OK
 * button runs HandleOK, which starts Connect on a background task. Connect handshakes, stores
 * connection flags in session storage, runs CpsService.Read or Write with ShowReadProgress as the
 * progress callback, and records the port and specification as a recent device. A wrong-password
 * reply with no password entered opens a second modal whose OK reruns Connect. ShowPg, Progress
 * and the dialog flags are shared between these steps and the render tree.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using BlazorComponent;
using CpsHelper;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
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
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZentaRo.Shared
{
    public class ConnectDevice : ProComponentBase
    {
        /// <summary>
        /// Created by GetPortList the first time ports are listed; the port names themselves come
        /// from the static SerialCheck call.
        /// </summary>
        private SerialOperationStreamUtil serial;
        /// <summary>
        /// True while a connection, read or write is running; it draws the progress bar over both
        /// modals and makes OnCancel ignore the cancel button.
        /// </summary>
        private bool ShowPg { get; set; } = false;
        /// <summary>
        /// Bound two-way to the connection modal's Value, so both the modal's own close and these
        /// assignments control whether it is shown.
        /// </summary>
        private bool dialog { get; set; } = false;
        /// <summary>
        /// Whether the password modal is shown; Connect sets it when the radio rejects an empty
        /// password, and EnterPwdHandle and OnCancelPwd clear it.
        /// </summary>
        private bool PwdDialog { get; set; } = false;
        [Inject]
        private UtilService UtilSer { get; set; } = null!;
        [Inject]
        private AvaloniaFileService FileService { set; get; } = null!;

        [Inject]
        private IPopupService PopupService { get; set; } = null!;
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
        [Inject]
        private NavigationManager NavMan { get; set; } = null!;
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = null!;
        /// <summary>
        /// Port name chosen in the port select, taken from the names SerialCheck returned; Connect
        /// refuses to run when it is null or empty.
        /// </summary>
        public string? Com { get; set; }
        /// <summary>
        /// spec
        /// </summary>
        private string Spec { set; get; }
        /// <summary>
        /// 进度提示
        /// </summary>
        private string ProgressTip { set; get; }
        /// <summary>
        /// 进度
        /// </summary>
        private double Progress { set; get; } = 0;

        /// <summary>
        /// Password typed in the password modal. Connect clears it after a successful handshake and
        /// after a rejected non-empty password, so an empty value is what tells Connect to ask for
        /// one.
        /// </summary>
        private string ReadAndWritePwd { set; get; }

        /// <summary>
        /// Toggled by the eye icon of the password field; it switches the input type between text
        /// and password and swaps the icon.
        /// </summary>
        public bool IsShowPwd { set; get; }

        /// <summary>
        /// Items of the port select; GetPortList clears and refills this same list instance, which
        /// the select receives on each render.
        /// </summary>
        private IList<VMItem> comList = new List<VMItem>();
        /// <summary>
        /// Items of the specification autocomplete; Connect looks up the chosen Spec id in this
        /// list to get the spec's flags.
        /// </summary>
        List<SpecModel> SpecList = SpecData.SpecList;

        private PassWordDlg passwordDlg { set; get; }

        /// <summary>
        /// Validation rules of the password field, built in OnInitializedAsync; each returns true
        /// or a localized message.
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
        /// <summary>
        /// Set only by HandshakeCallBack, when the radio reports a wrong password and none was
        /// entered.
        /// </summary>
        public bool IsErrorPwd { set; get; } = false;

        /// <summary>
        /// After the handshake the radio's memory is read; WriteDevice writes it instead.
        /// </summary>
        protected virtual bool IsWrite => false;

        /// <summary>
        /// Both modals sit inside one centered row and are always in the tree; each is shown or
        /// hidden by dialog or PwdDialog.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Justify", (StringEnum<JustifyTypes>)JustifyTypes.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                BuildConnectModal(content);
                BuildPwdModal(content);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Modal for choosing port and specification. OnCancel keeps it open while ShowPg is set,
        /// so it closes only after Connect ends or when no connection is running.
        /// </summary>
        private void BuildConnectModal(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxModal>(3);
            builder.AddComponentParameter(4, "Title", T("ConnDevice"));
            builder.AddComponentParameter(5, "Persistent", true);
            builder.AddComponentParameter(6, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSave));
            builder.AddComponentParameter(7, "CancelText", T("Cancel"));
            builder.AddComponentParameter(8, "SaveText", T("OK"));
            builder.AddComponentParameter(9, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(10, "MaxWidth", (StringNumber)400);
            builder.AddComponentParameter(11, "Value", dialog);
            // Writes the modal's own visibility changes back to dialog so the next render does not
            // reopen it.
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(14);
                modal.AddComponentParameter(15, "Elevation", (StringNumber)0);
                modal.AddAttribute(16, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(17);
                    card.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxContainer>(19);
                        text.AddAttribute(20, "ChildContent", (RenderFragment)(container =>
                        {
                            BuildPortRow(container);
                            BuildSpecRow(container);
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
                // The progress bar is added after the card and absolutely positioned over the
                // modal content; pointer-events none lets clicks pass through it to the controls
                // below.
                if (ShowPg)
                {
                    BuildProgress(modal, "position:absolute;left:0px;top:212px; pointer-events: none;");
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Port picker: a select over comList bound to Com, plus a refresh button that reruns
        /// GetPortList.
        /// </summary>
        private void BuildPortRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(21);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(23);
                row.AddComponentParameter(24, "Sm", (StringNumber)12);
                row.AddComponentParameter(25, "Md", (StringNumber)12);
                row.AddAttribute(26, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenElement(27, "div");
                    col.AddAttribute(28, "class", "d-flex flex-row");
                    col.OpenComponent<MxSelect<VMItem, string, string>>(29);
                    col.AddComponentParameter(30, "Items", comList);
                    col.AddComponentParameter(31, "ItemText", (Func<VMItem, string>)(u => u.Label));
                    col.AddComponentParameter(32, "ItemValue", (Func<VMItem, string>)(u => u.Value));
                    col.AddComponentParameter(33, "Label", T("Port"));
                    col.AddComponentParameter(34, "Dense", true);
                    col.AddComponentParameter(35, "Value", Com);
                    col.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
                    // ValueExpression gives the input component an expression naming the bound
                    // property, which Blazor form components use to identify the field for
                    // validation.
                    col.AddComponentParameter(37, "ValueExpression", (System.Linq.Expressions.Expression<Func<string?>>)(() => Com));
                    col.CloseComponent();
                    col.OpenComponent<MButton>(39);
                    col.AddComponentParameter(40, "Icon", true);
                    col.AddComponentParameter(41, "Color", "green");
                    col.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                    col.AddAttribute(43, "ChildContent", (RenderFragment)(button =>
                    {
                        button.OpenComponent<MxIcon>(44);
                        button.AddAttribute(45, "ChildContent", (RenderFragment)(icon => icon.AddContent(46, "iconfont mx-refresh")));
                        button.CloseComponent();
                    }));
                    col.CloseComponent();
                    col.CloseElement();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Specification picker: an autocomplete over SpecList that shows each Name and stores its
        /// Id in Spec; its button is wired to RefreshPort, like the port row's.
        /// </summary>
        private void BuildSpecRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(48);
            builder.AddComponentParameter(49, "Class", "mt-5");
            builder.AddAttribute(50, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(51);
                row.AddComponentParameter(52, "Sm", (StringNumber)12);
                row.AddComponentParameter(53, "Md", (StringNumber)12);
                row.AddAttribute(54, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenElement(55, "div");
                    col.AddAttribute(56, "class", "d-flex flex-row");
                    col.OpenComponent<MxAutocomplete<SpecModel, string, string>>(57);
                    // Spec holds the Id, not the Name, so Connect later compares Spec against
                    // SpecModel.Id.
                    col.AddComponentParameter(58, "Items", SpecList);
                    col.AddComponentParameter(59, "Label", T("Specification"));
                    col.AddComponentParameter(60, "ItemText", (Func<SpecModel, string>)(r => r.Name));
                    col.AddComponentParameter(61, "ItemValue", (Func<SpecModel, string>)(r => r.Id));
                    col.AddComponentParameter(62, "Value", Spec);
                    col.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Spec = value));
                    col.AddComponentParameter(64, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Spec));
                    col.CloseComponent();
                    col.OpenComponent<MButton>(66);
                    col.AddComponentParameter(67, "Icon", true);
                    col.AddComponentParameter(68, "Color", "light-blue");
                    col.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                    col.AddAttribute(70, "ChildContent", (RenderFragment)(button =>
                    {
                        button.OpenComponent<MxIcon>(71);
                        button.AddAttribute(72, "ChildContent", (RenderFragment)(icon => icon.AddContent(73, "iconfont mx-recognition")));
                        button.CloseComponent();
                    }));
                    col.CloseComponent();
                    col.CloseElement();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Password modal; its title follows IsWrite, and its OK runs EnterPwdHandle, which reruns
        /// the whole Connect sequence with the typed password.
        /// </summary>
        private void BuildPwdModal(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxModal>(85);
            builder.AddComponentParameter(86, "Width", (StringNumber)500);
            builder.AddComponentParameter(87, "Title", T(IsWrite ? "Write" : "Read"));
            builder.AddComponentParameter(88, "SaveText", "OK");
            builder.AddComponentParameter(89, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddComponentParameter(90, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddComponentParameter(91, "Value", PwdDialog);
            builder.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
            builder.AddAttribute(93, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(94);
                modal.AddComponentParameter(95, "Elevation", (StringNumber)0);
                modal.AddAttribute(96, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(97);
                    card.AddAttribute(98, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxRow>(99);
                        text.AddComponentParameter(100, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
                        text.AddAttribute(101, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxCol>(102);
                            row.AddComponentParameter(103, "Md", (StringNumber)6);
                            row.AddComponentParameter(104, "Sm", (StringNumber)4);
                            row.AddAttribute(105, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(106);
                                col.AddComponentParameter(107, "Style", "justify-content: flex-end;white-space:nowrap");
                                col.AddAttribute(108, "ChildContent", (RenderFragment)(header => header.AddContent(109, T("Pwd_FreqRead"))));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();
                            row.OpenComponent<MxCol>(111);
                            row.AddComponentParameter(112, "Md", (StringNumber)6);
                            row.AddComponentParameter(113, "Sm", (StringNumber)8);
                            row.AddAttribute(114, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(115);
                                col.AddComponentParameter(116, "Style", "overflow:visible");
                                col.AddAttribute(117, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenComponent<MxTextField<string>>(118);
                                    // Whether the password shows as plain text or masked depends
                                    // only on IsShowPwd; the append-icon handler below flips it
                                    // and the event re-renders the field.
                                    header.AddComponentParameter(119, "Type", IsShowPwd ? "text" : "password");
                                    header.AddComponentParameter(120, "Label", "");
                                    // The field shows these messages, but EnterPwdHandle does not
                                    // check them before running Connect.
                                    header.AddComponentParameter(121, "Rules", Rules);
                                    header.AddComponentParameter(122, "Dense", true);
                                    header.AddComponentParameter(123, "SingleLine", true);
                                    header.AddComponentParameter(124, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsShowPwd = !IsShowPwd));
                                    header.AddComponentParameter(125, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                    header.AddComponentParameter(126, "Outlined", true);
                                    header.AddComponentParameter(127, "Style", "max-width:200px;min-width:200px;");
                                    header.AddComponentParameter(128, "Value", ReadAndWritePwd);
                                    header.AddComponentParameter(129, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReadAndWritePwd = value));
                                    header.AddComponentParameter(130, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => ReadAndWritePwd));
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
                // Same overlay as in the connection modal, with a smaller top offset for this
                // modal's layout.
                if (ShowPg)
                {
                    BuildProgress(modal, "position:absolute;left:0px;top:155px;pointer-events: none;");
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Progress bar bound to Progress; its child content renders the current value with a
        /// percent sign, so a Progress of 31 shows "31%". Sequence numbers start at 200 so they
        /// stay apart from the numbers used by both callers.
        /// </summary>
        private void BuildProgress(RenderTreeBuilder builder, string style)
        {
            builder.OpenComponent<MxProgress>(200);
            builder.AddComponentParameter(201, "Color", "blue");
            builder.AddComponentParameter(202, "Class", "mb-0");
            builder.AddComponentParameter(203, "Height", (StringNumber)20);
            builder.AddComponentParameter(204, "Style", style);
            builder.AddComponentParameter(205, "Value", Progress);
            builder.AddComponentParameter(206, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
            builder.AddAttribute(207, "ChildContent", (RenderFragment<double>)(context => progress =>
            {
                progress.OpenElement(208, "strong");
                progress.AddContent(209, $"{context}%");
                progress.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Ignores cancel while ShowPg is true, so the modal cannot be closed during a connection;
        /// otherwise it just hides it.
        /// </summary>
        private void OnCancel()
        {
            if (ShowPg)
            {
                return;
            }
            dialog = false;
        }
        /// <summary>
        /// OK of the connection modal; all the work is in HandleOK.
        /// </summary>
        private async Task OnSave()
        {
            await HandleOK();
        }


        /// <summary>
        /// OK of the password modal; all the work is in EnterPwdHandle.
        /// </summary>
        private async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }

        /// <summary>
        /// Closes the password modal without touching ReadAndWritePwd; StateHasChanged is called so
        /// the closed state renders at once.
        /// </summary>
        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }
        /// <summary>
        /// Entry point for other components. The port list is refreshed each time the modal opens.
        /// A preset port and specification are applied only when both are given; with either one
        /// null, Com and Spec keep their previous values.
        /// </summary>
        public async Task ShowDlg(string? com = null, string? spec = null)
        {
            GetPortList();
            dialog = true;
            if (com != null && spec != null)
            {
                Spec = spec;
                Com = com;
            }
            // InvokeAsync lets a caller on any thread trigger the re-render on the component's
            // dispatcher.
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Button handler shared by both rows; it rebuilds comList, and the click event itself
        /// causes the re-render.
        /// </summary>
        private void RefreshPort()
        {
            GetPortList();
        }

        /// <summary>
        /// Shows the progress bar at 0 before the work starts, then runs Connect off the UI thread
        /// so the progress updates from ShowReadProgress can render while this method waits.
        /// </summary>
        private async Task HandleOK()
        {
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            await InvokeAsync(StateHasChanged);

            // Connect's Task is awaited, so dialog is closed only after the handshake and the read
            // or write have finished or failed.
            await Task.Run(Connect);

            dialog = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// 输入密码处理
        /// </summary>
        /// <returns></returns>
        private async Task EnterPwdHandle()
        {
            // Same preparation as HandleOK; the progress overlay appears inside the password modal
            // because ShowPg is set while PwdDialog is still true.
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            await InvokeAsync(StateHasChanged);
            await Task.Run(Connect);
            // Closing the modal after Connect covers both outcomes; by this point a second wrong
            // password has already cleared ReadAndWritePwd and shown an error.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Runs on a thread-pool thread, so every render request goes through InvokeAsync. Steps:
        /// check Com and Spec, find the spec, derive the password, handshake, then either read or
        /// write and record the device, or handle the failure. The end resets the dialog and
        /// progress on every path except the early return.
        /// </summary>
        private async Task Connect()
        {
            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(Spec))
            {
                try
                {
                    #region 协议握手连接
                    // Spec stores the selected Id, so the match is on Id; an Id missing from
                    // SpecList ends here.
                    SpecModel? spec = SpecList.Find(l => l.Id.Equals(Spec));
                    if (spec == null)
                    {
                        await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                        // This return leaves the method before the dialog close and the progress
                        // reset at its end.
                        return;
                    }
                    else
                    {
                        ProgressTip = T(IsWrite ? "Writing" : "Reading");
                        // The typed password goes through PasswordUtil before the handshake; when
                        // it is empty the handshake is still tried, and the reply decides whether
                        // the password modal is needed.
                        string pwd = PasswordUtil.GetPwd(ReadAndWritePwd, ReadAndWritePwd, true);
                        ReturnResult result = CpsService.HandShake(Com, Spec, pwd);
                        //握手成功，读取并显示
                        if (result != null && result.Success)
                        {
                            // Clearing the password after success means the next connection starts
                            // with an empty one again, which is what makes a later password error
                            // open the modal instead of showing a failure.
                            ReadAndWritePwd = "";
                            await InvokeAsync(() =>
                            {
                                StateHasChanged();
                            });
                            // Connection state for the session; IsNeedPwd, IsSupportNewCps and
                            // GenerateBinFileNeedSelTest are copied from the matched SpecModel.
                            await SessionStorageSer.SetItem<bool>("IsFactoryNewCps", false);
                            await SessionStorageSer.SetItem<bool>("IsConnected", true);
                            await SessionStorageSer.SetItem<string>("Spec", Spec);
                            await SessionStorageSer.SetItem<string>("Com", Com);
                            await SessionStorageSer.SetItem<bool>("IsNeedPwd", spec.IsNeedPwd);
                            await SessionStorageSer.SetItem<bool>("IsSupportNewCps", spec.IsSupportNewCps);
                            await SessionStorageSer.SetItem<bool>("GenerateBinFileNeedSelTest", spec.GenerateBinFileNeedSelTest);
                            // Both calls report through ShowReadProgress, which handles
                            // navigation, the success or failure message and the progress reset;
                            // this method only awaits them.
                            if (IsWrite)
                            {
                                await CpsService.Write(Com, Spec, ShowReadProgress);
                            }
                            else
                            {
                                await CpsService.Read(Com, Spec, ShowReadProgress);
                            }
                            // The stored list may be missing, in which case a new empty list is
                            // used.
                            var recentDevices = await LocalStorageSer.GetItem<List<VMRecentDevice>?>("UserRecentDevice");
                            if (recentDevices == null)
                            {
                                recentDevices = new List<VMRecentDevice>();
                            }
                            // Port and spec id are joined, so port "COM3" with spec "H1" gives the
                            // key "COM3H1". An entry with an existing key is not added twice, but
                            // the list is written back either way.
                            var key = Com + Spec;
                            if (!recentDevices.Any(u => u.Key == key))
                            {
                                recentDevices.Add(new VMRecentDevice()
                                {
                                    Key = key,
                                    ComAndSpec = (Com, Spec)
                                });
                            }
                            await LocalStorageSer.SetItem("UserRecentDevice", recentDevices);
                        }
                        else
                        {
                            // The password path is taken only for a spec that needs a password and
                            // a failed result whose Msg is exactly "Handle_IsErrorPwd"; a null
                            // result or any other message falls to the general failure.
                            if (spec.IsNeedPwd && result != null && !result.Success && result.Msg == "Handle_IsErrorPwd")
                            {
                                // No password entered yet: the connection modal and progress bar
                                // are hidden and the password modal opens; the user's OK there
                                // reruns Connect.
                                if (string.IsNullOrEmpty(ReadAndWritePwd))
                                {
                                    dialog = false;
                                    ShowPg = false;
                                    PwdDialog = true;
                                    await InvokeAsync(StateHasChanged);
                                }
                                else
                                {
                                    // A typed password was rejected: it is cleared so the next
                                    // attempt starts empty, and an error is shown.
                                    ReadAndWritePwd = "";
                                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                                }
                            }
                            else
                            {
                                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);//握手失败
                            }

                        }
                        spec = null;
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    // Any exception from the lookup, handshake, storage or the read or write ends
                    // here as an error snackbar, then falls through to the reset below.
                    await ShowMsgInfo(T("Error: " + ex.Message), AlertTypes.Error);
                }
            }
            else
            {
                // Reached when the port or the specification is empty.
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
            // Common end: hides the connection modal and the progress bar whatever the result; in
            // the password-request branch PwdDialog stays open while the connection modal stays
            // closed.
            dialog = false;
            ResetProgress();
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// Hides and zeroes the progress bar; ProgressTip is left as it was.
        /// </summary>
        private void ResetProgress()
        {
            ShowPg = false;
            Progress = 0;
        }


        /// <summary>
        /// 握手回调
        /// </summary>
        /// <param name="status"></param>
        private async void HandshakeCallBack(string status)
        {
            // Handles only the wrong-password status, with the same choice Connect makes: an empty
            // password opens the password modal and sets IsErrorPwd, and a typed one is cleared
            // and reported. Any other status does nothing.
            if (status == "Handle_IsErrorPwd")
            {
                if (string.IsNullOrEmpty(ReadAndWritePwd))
                {
                    IsErrorPwd = true;
                    dialog = false;
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(StateHasChanged);
                }
                else
                {
                    ReadAndWritePwd = "";
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
            }
        }
        /// <summary>
        /// 显示读取进度
        /// </summary>
        /// <param name="status"></param>
        /// <param name="p"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private async Task ShowReadProgress(string status, int p, int t)
        {
            // Called by CpsService.Read and Write with a status string plus the done and total
            // counts in p and t; any status other than these four is ignored.
            switch (status)
            {
                case "Success":
                    {
                        await InvokeAsync(StateHasChanged);
                        // Spec "H1" goes to "/H1/RedioInfo"; any other id, such as "X5", goes to
                        // "/X5/Info". The false argument navigates inside the app without forcing
                        // a full page load.
                        NavMan.NavigateTo(Spec == "H1" ? "/H1/RedioInfo" : $"/{Spec}/Info", false);
                        await ShowMsgInfo(T(IsWrite ? "WriteSuccess" : "ReadSuccessfully"), AlertTypes.Success);
                        // Sends a FrequencyChange message to the dispatch service's subscribers
                        // after navigation has been requested.
                        DispatchService.Dispatch(new DispatchEntry<VMMsgData>()
                        {
                            Entry = new VMMsgData(MsgType.FrequencyChange)
                        });
                        ResetProgress();
                    }
                    break;
                case "Fail":
                    {
                        // Progress is zeroed before the render so the bar does not keep the last
                        // percentage while the failure message shows.
                        Progress = 0;
                        await InvokeAsync(StateHasChanged);
                        await ShowMsgInfo(T(IsWrite ? "WriteFail" : "ReadFail"), AlertTypes.Error);
                        ResetProgress();
                    }
                    break;
                case "Progress":
                    {
                        // Updates only for a positive p. For p = 37 and t = 120, 37 / 120 * 100 =
                        // 30.83, which Round makes 31, and Ceiling leaves the whole number 31.
                        if (p > 0)
                        {
                            Progress = Math.Ceiling(Math.Round((double)p / t * 100.0));
                            await InvokeAsync(StateHasChanged);
                        }
                    }
                    break;
                case "Analyzing":
                    {
                        // Changes only the tip text; the percentage stays at its last value.
                        ProgressTip = T("Analyzing");
                        await InvokeAsync(() => { StateHasChanged(); });
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Shared by ShowDlg and the refresh buttons. Each port name from SerialCheck becomes one
        /// item whose label and value are both that name, and an empty result leaves the select
        /// empty.
        /// </summary>
        public void GetPortList()
        {
            comList.Clear();
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
            }
            string[] list = SerialOperationStreamUtil.SerialCheck();
            for (int i = 0; i < list.Length; i++)
            {
                comList.Add(new VMItem(list[i], list[i]));
            }
        }
        /// <summary>
        /// Every message in this component goes through this snackbar queue with its alert type.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }
        protected override Task OnInitializedAsync()
        {
            // A field initializer cannot call the instance method T, so the rules are built here.
            // The first rule accepts only digits and whitespace, so an empty string passes and
            // null fails; the second allows at most 8 characters, so "123456789" fails.
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => ((value != null && System.Text.RegularExpressions.Regex.IsMatch(value, @"^(?:[0-9\s]*)$")) ? true : T("InputIsNumber")),
                value => ((value != null && value.Length <= 8) ? true : T("Pwd_IsLessThan8"))
            };
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Cuts the password to its first 8 characters, the same limit the second rule reports, so
        /// "123456789" becomes "12345678"; a null or shorter value is left as it is.
        /// </summary>
        private void PwdVer()
        {
            if (ReadAndWritePwd != null && ReadAndWritePwd.Length > 8)
            {
                ReadAndWritePwd = ReadAndWritePwd[..8];
            }
        }
    }
}
