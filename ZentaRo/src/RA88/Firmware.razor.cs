/*
 * A Blazor page, built by hand with a RenderTreeBuilder, that walks the user through three steps
 * to send a file to a serial device. In step 1, ReadyToDownload opens a fresh Cps link on the port
 * named in session storage, handshakes with the device and asks it to enter download mode. In step
 * 2, the user picks a file and an update option, and StartDownload hands the port to a Ymodem
 * transfer running on a background task; its progress and result callbacks update the shared
 * fields and re-render. In step 3, GotoFinishStep reopens the port, sends "4" and reports whether
 * transferOk recorded success. The Cps field is the one owner of the serial link; each step closes
 * it before anything else opens the port.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

using ZentaRo.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RA88
{
    /// <summary>
    /// Routable page component; IDisposable lets Blazor close the serial link through Dispose when
    /// the page is left.
    /// </summary>
    [Route("/RA88/Firmware")]
    public class Firmware : ProComponentBase, IDisposable
    {
        /// <summary>
        /// Two-way bound to the info modal's Value; the error paths set it to true together with
        /// ErrorText, and the modal's OK button or its ValueChanged callback clears it.
        /// </summary>
        bool dialog = false;
        bool overlay = false;
        /// <summary>
        /// Last value returned by the file picker; when the picker returns null, FilePath keeps its
        /// earlier value.
        /// </summary>
        private string selectedFile = null;
        /// <summary>
        /// Whole chosen file read as text; the transfer is handed FilePath, not this text.
        /// </summary>
        private string fileContent = null;

        /// <summary>
        /// The progress bar in step 2 is rendered only while this is true; DownloadProgress turns
        /// it on, and only a successful DownloadFinish turns it off.
        /// </summary>
        bool ShowProgress { get; set; }
        /// <summary>
        /// Last value reported by the transfer's progress callback; it is cast to double for
        /// MxProgress and reset to 0 only after a successful transfer.
        /// </summary>
        int ProgressVal { get; set; }
        /// <summary>
        /// Message shown in the info modal; always set just before dialog becomes true.
        /// </summary>
        private string ErrorText { get; set; }

        /// <summary>
        /// Text of the step 2 alert: the opening warning from OnInitializedAsync, then the ready
        /// text from DeviceIsReadyToUpdate, then the success text from DownloadFinish;
        /// GotoFirstStep restores the warning.
        /// </summary>
        private string AlertText { get; set; }

        /// <summary>
        /// Step 3 result text, written only by GotoFinishStep.
        /// </summary>
        private string ResultAlert { get; set; }
        /// <summary>
        /// Path shown in the read-only input of step 2; OpenFilePicker sets it, and StartDownload
        /// refuses to start while it is blank.
        /// </summary>
        string FilePath { get; set; } = null;

        /// <summary>
        /// Serial port name read from the session storage key "Com" at initialization; used for the
        /// handshake, for download mode, for reopening in step 3 and as the Ymodem port.
        /// </summary>
        private string Com { get; set; }

        /// <summary>
        /// Value from the session storage key "Spec", passed to CpsService.NewCps each time a new
        /// link is built.
        /// </summary>
        private string Spec { get; set; }

        /// <summary>
        /// Bound to Disabled on the step 1 Next button.
        /// </summary>
        private bool Step1Disabled { set; get; } = false;
        /// <summary>
        /// Current device link; ReadyToDownload and GotoFinishStep each close the old one before
        /// assigning a new instance, and StartDownload closes it so the Ymodem transfer can use the
        /// port.
        /// </summary>
        private CpsHelper.Abstract.ICps Cps { get; set; }
        /// <summary>
        /// Choices for the update select; null until OnInitializedAsync fills it, so a render
        /// before then passes null Items.
        /// </summary>
        private IList<SelectItem> UpdateOptions { get; set; } = null;

        /// <summary>
        /// Value of the chosen update option, "1" by default; StartDownload sends it unchanged to
        /// the device before the transfer starts.
        /// </summary>
        private string UserOption { get; set; } = "1";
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
        /// Sequence numbers are fixed constants per position so Blazor's diff can match frames
        /// between renders; the info modal comes first, then the stepper with its header and three
        /// content panels.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PModal>(0);
            builder.AddComponentParameter(1, "Title", T("Info"));
            builder.AddComponentParameter(2, "Width", (StringNumber)500);
            // The modal opens and closes purely from the dialog field, which ValueChanged writes
            // back when the modal closes itself.
            builder.AddComponentParameter(3, "Value", dialog);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(6);
                modal.AddComponentParameter(7, "Elevation", (StringNumber)0);
                modal.AddAttribute(8, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(9);
                    card.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, ErrorText)));
                    card.CloseComponent();

                    card.OpenComponent<MxCardActions>(13);
                    card.AddAttribute(14, "ChildContent", (RenderFragment)(actions =>
                    {
                        actions.OpenComponent<MxSpacer>(15);
                        actions.CloseComponent();

                        actions.OpenComponent<MxButton>(17);
                        actions.AddComponentParameter(18, "Color", "primary");
                        actions.AddComponentParameter(19, "Text", true);
                        // The OK button only clears dialog; ErrorText stays until the next error
                        // replaces it.
                        actions.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => dialog = false));
                        actions.AddAttribute(21, "ChildContent", (RenderFragment)(button => button.AddContent(22, T("OK"))));
                        actions.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
            }));
            builder.CloseComponent();

            // Value is bound one way with no ValueChanged, so only the page's methods change the
            // visible step.
            builder.OpenComponent<MStepper>(24);
            builder.AddComponentParameter(25, "Value", _step);
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(stepper =>
            {
                stepper.OpenComponent<MStepperHeader>(27);
                stepper.AddAttribute(28, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MStepperStep>(29);
                    header.AddComponentParameter(30, "Step", 1);
                    // A step shows as complete once _step has moved past it; step 3 has no
                    // Complete flag, so it never shows as complete.
                    header.AddComponentParameter(31, "Complete", _step > 1);
                    header.AddAttribute(32, "ChildContent", (RenderFragment)(step => step.AddContent(33, T("Ready"))));
                    header.CloseComponent();

                    header.OpenComponent<MDivider>(35);
                    header.CloseComponent();

                    header.OpenComponent<MStepperStep>(37);
                    header.AddComponentParameter(38, "Step", 2);
                    header.AddComponentParameter(39, "Complete", _step > 2);
                    header.AddAttribute(40, "ChildContent", (RenderFragment)(step => step.AddContent(41, T("Download"))));
                    header.CloseComponent();

                    header.OpenComponent<MDivider>(43);
                    header.CloseComponent();

                    header.OpenComponent<MStepperStep>(45);
                    header.AddComponentParameter(46, "Step", 3);
                    header.AddAttribute(47, "ChildContent", (RenderFragment)(step => step.AddContent(48, T("Restart"))));
                    header.CloseComponent();
                }));
                stepper.CloseComponent();

                stepper.OpenComponent<MStepperItems>(50);
                stepper.AddAttribute(51, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<MStepperContent>(52);
                    items.AddComponentParameter(53, "Step", 1);
                    items.AddAttribute(54, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<MCard>(55);
                        content.AddComponentParameter(56, "Class", "mb-12");
                        content.AddComponentParameter(57, "Height", (StringNumber)200);
                        content.AddComponentParameter(58, "Color", " lighten-1");
                        content.AddComponentParameter(59, "Elevation", (StringNumber)0);
                        content.AddAttribute(60, "ChildContent", (RenderFragment)(card =>
                        {
                            card.OpenComponent<MCardText>(61);
                            card.AddComponentParameter(62, "Class", "my-4 text-left ");
                            // The translated text is wrapped in MarkupString, so any HTML in it
                            // renders as markup rather than escaped text.
                            card.AddAttribute(63, "ChildContent", (RenderFragment)(text => text.AddContent(64, (MarkupString)T("StartUpdateInfo"))));
                            card.CloseComponent();
                        }));
                        content.CloseComponent();

                        content.OpenComponent<MButton>(66);
                        content.AddComponentParameter(67, "Color", "primary");
                        content.AddComponentParameter(68, "Disabled", Step1Disabled);
                        // Next starts ReadyToDownload, which moves to step 2 and contacts the
                        // device.
                        content.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ReadyToDownload)));
                        content.AddAttribute(70, "ChildContent", (RenderFragment)(button =>
                        {
                            button.AddContent(71, T("NextStep"));
                            // An ideographic space separates the label from the chevron icon.
                            button.AddMarkupContent(72, "\u3000");
                            button.OpenComponent<MxIcon>(73);
                            button.AddComponentParameter(74, "XSmall", true);
                            button.AddAttribute(75, "ChildContent", (RenderFragment)(icon => icon.AddContent(76, "fa-solid  fa-chevron-right")));
                            button.CloseComponent();
                        }));
                        content.CloseComponent();
                    }));
                    items.CloseComponent();

                    items.OpenComponent<MStepperContent>(78);
                    items.AddComponentParameter(79, "Step", 2);
                    items.AddAttribute(80, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<MCard>(81);
                        content.AddComponentParameter(82, "Class", "mb-12");
                        content.AddComponentParameter(83, "Height", (StringNumber)200);
                        content.AddComponentParameter(84, "Color", " lighten-1");
                        content.AddComponentParameter(85, "Elevation", (StringNumber)0);
                        content.AddAttribute(86, "ChildContent", (RenderFragment)(card =>
                        {
                            card.OpenComponent<MAlert>(87);
                            card.AddComponentParameter(88, "Text", true);
                            card.AddComponentParameter(89, "Outlined", true);
                            // alertColor and AlertText change together: deep-orange with the
                            // warning, green once the device is ready or the transfer succeeds.
                            card.AddComponentParameter(90, "Color", alertColor);
                            card.AddAttribute(91, "ChildContent", (RenderFragment)(alert => alert.AddContent(92, AlertText)));
                            card.CloseComponent();

                            card.OpenComponent<MxRow>(94);
                            card.AddComponentParameter(95, "Style", "margin:0px;");
                            card.AddAttribute(96, "ChildContent", (RenderFragment)(row =>
                            {
                                row.OpenComponent<MxCol>(97);
                                row.AddAttribute(98, "ChildContent", (RenderFragment)(col =>
                                {
                                    col.OpenComponent<MxInput<string>>(99);
                                    col.AddComponentParameter(100, "Label", T("binFilePath"));
                                    // Read-only, so the file picker button is the only way the
                                    // user changes FilePath.
                                    col.AddComponentParameter(101, "Readonly", true);
                                    col.AddComponentParameter(102, "Value", FilePath);
                                    col.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                                    col.AddComponentParameter(104, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                                    col.CloseComponent();
                                }));
                                row.CloseComponent();

                                row.OpenComponent<MxCol>(106);
                                row.AddAttribute(107, "ChildContent", (RenderFragment)(col =>
                                {
                                    col.OpenComponent<MxButton>(108);
                                    col.AddComponentParameter(109, "Color", "primary");
                                    col.AddComponentParameter(110, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenFilePicker)));
                                    col.AddAttribute(111, "ChildContent", (RenderFragment)(button => button.AddContent(112, T("SelectFile"))));
                                    col.CloseComponent();
                                }));
                                row.CloseComponent();
                            }));
                            card.CloseComponent();

                            card.OpenComponent<MxRow>(114);
                            card.AddComponentParameter(115, "Style", "margin:0px;");
                            card.AddAttribute(116, "ChildContent", (RenderFragment)(row =>
                            {
                                row.OpenComponent<MxCol>(117);
                                row.AddAttribute(118, "ChildContent", (RenderFragment)(col =>
                                {
                                    // The select is bound two way to UserOption; item text and
                                    // value come from each SelectItem's Label and Value.
                                    col.OpenComponent<MxSelect<SelectItem, string, string>>(119);
                                    col.AddComponentParameter(120, "Items", UpdateOptions);
                                    col.AddComponentParameter(121, "ItemText", new Func<SelectItem, string>(u => u.Label));
                                    col.AddComponentParameter(122, "ItemValue", new Func<SelectItem, string>(u => u.Value));
                                    col.AddComponentParameter(123, "Value", UserOption);
                                    col.AddComponentParameter(124, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UserOption = value));
                                    col.AddComponentParameter(125, "ValueExpression", (Expression<Func<string>>)(() => UserOption));
                                    col.CloseComponent();
                                }));
                                row.CloseComponent();

                                row.OpenComponent<MxCol>(127);
                                row.AddAttribute(128, "ChildContent", (RenderFragment)(col =>
                                {
                                    col.OpenComponent<MxButton>(129);
                                    col.AddComponentParameter(130, "Color", "primary");
                                    // StartDownload is a synchronous Action, so its one-second
                                    // blocking waits run inside the click handler.
                                    col.AddComponentParameter(131, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(StartDownload)));
                                    col.AddAttribute(132, "ChildContent", (RenderFragment)(button => button.AddContent(133, T("Download"))));
                                    col.CloseComponent();
                                }));
                                row.CloseComponent();
                            }));
                            card.CloseComponent();

                            card.OpenComponent<MxRow>(135);
                            card.AddComponentParameter(136, "Style", "margin:0px;");
                            card.AddAttribute(137, "ChildContent", (RenderFragment)(row =>
                            {
                                row.OpenComponent<MxCol>(138);
                                row.AddAttribute(139, "ChildContent", (RenderFragment)(col =>
                                {
                                    // The progress bar is left out of the tree entirely rather
                                    // than hidden while ShowProgress is false.
                                    if (ShowProgress)
                                    {
                                        col.OpenComponent<MxProgress>(140);
                                        col.AddComponentParameter(141, "Value", (double)ProgressVal);
                                        col.AddComponentParameter(142, "Style", " pointer-events: none;");
                                        col.CloseComponent();
                                    }
                                }));
                                row.CloseComponent();
                            }));
                            card.CloseComponent();
                        }));
                        content.CloseComponent();

                        content.OpenComponent<MButton>(144);
                        content.AddComponentParameter(145, "Outlined", true);
                        // Back returns to step 1 and closes the device link.
                        content.AddComponentParameter(146, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(GotoFirstStep)));
                        content.AddAttribute(147, "ChildContent", (RenderFragment)(button =>
                        {
                            button.OpenComponent<MxIcon>(148);
                            button.AddComponentParameter(149, "XSmall", true);
                            button.AddAttribute(150, "ChildContent", (RenderFragment)(icon => icon.AddContent(151, "fa-solid fa-chevron-left")));
                            button.CloseComponent();
                            button.AddMarkupContent(152, "\u3000");
                            button.AddContent(153, T("LastStep"));
                        }));
                        content.CloseComponent();

                        content.OpenComponent<MButton>(155);
                        content.AddComponentParameter(156, "Color", "primary");
                        // Next checks that no transfer is still running before moving on to step
                        // 3.
                        content.AddComponentParameter(157, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(GotoFinishStep)));
                        content.AddAttribute(158, "ChildContent", (RenderFragment)(button =>
                        {
                            button.AddContent(159, T("NextStep"));
                            button.AddMarkupContent(160, "\u3000");
                            button.OpenComponent<MxIcon>(161);
                            button.AddComponentParameter(162, "XSmall", true);
                            button.AddAttribute(163, "ChildContent", (RenderFragment)(icon => icon.AddContent(164, "fa-solid fa-chevron-right")));
                            button.CloseComponent();
                        }));
                        content.CloseComponent();
                    }));
                    items.CloseComponent();

                    items.OpenComponent<MStepperContent>(166);
                    items.AddComponentParameter(167, "Step", 3);
                    items.AddAttribute(168, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<MCard>(169);
                        content.AddComponentParameter(170, "Class", "mb-12");
                        content.AddComponentParameter(171, "Height", (StringNumber)200);
                        content.AddComponentParameter(172, "Color", "  lighten-1");
                        content.AddComponentParameter(173, "Elevation", (StringNumber)0);
                        content.AddAttribute(174, "ChildContent", (RenderFragment)(card =>
                        {
                            card.OpenComponent<MAlert>(175);
                            card.AddComponentParameter(176, "Text", true);
                            card.AddComponentParameter(177, "Outlined", true);
                            // GotoFinishStep sets ResultAlertColor: green only after a successful
                            // transfer.
                            card.AddComponentParameter(178, "Color", ResultAlertColor);
                            card.AddAttribute(179, "ChildContent", (RenderFragment)(alert => alert.AddContent(180, ResultAlert)));
                            card.CloseComponent();
                        }));
                        content.CloseComponent();

                        content.OpenComponent<MButton>(182);
                        content.AddComponentParameter(183, "Color", "primary");
                        // Finish only sets _step back to 1; alert text and color, FilePath,
                        // progress state and transferOk are left as they are.
                        content.AddComponentParameter(184, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _step = 1));
                        content.AddAttribute(185, "ChildContent", (RenderFragment)(button => button.AddContent(186, T("Finish"))));
                        content.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                stepper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Option values are "1", "2" and "4" with translated labels; Com and Spec are read once
        /// here, so changes to session storage after the page loads are not seen.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            UpdateOptions = new List<SelectItem>();
            UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
            UpdateOptions.Add(new SelectItem(T("UpdateConfiguration"), "2"));
            UpdateOptions.Add(new SelectItem(T("ReturnSystem"), "4"));
            Com = await SessionStorageSer.GetItem<string>("Com");
            Spec = await SessionStorageSer.GetItem<string>("Spec");
            AlertText = T("UpdateFirmwareAlert");
        }
        /// <summary>
        /// Current stepper position, 1 to 3, bound to the MStepper Value.
        /// </summary>
        private int _step = 1;

        /// <summary>
        /// DeviceFeedback appends each device message here.
        /// </summary>
        private string DebugInfo = string.Empty;


        /// <summary>
        /// Moves to step 2 first, then builds a fresh link: any previous Cps port is closed, a new
        /// instance is made for Spec, transferOk is cleared so step 3 cannot report an earlier
        /// transfer, the handshake runs with the password from PasswordUtil.GetPwd, and
        /// GotoDownload receives the port plus the two callbacks that update the page.
        /// </summary>
        private async Task ReadyToDownload()
        {
            _step = 2;

            var pwd_read = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
            var pwd_write = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");
            // Both stored passwords, read and write, go into one handshake password; the third
            // argument is passed as true.
            var pwd = PasswordUtil.GetPwd(pwd_read, pwd_write, true);
            Cps?.ClosePort();
            Cps = CpsService.NewCps(Spec); ;
            transferOk = null;
            var result = await Cps.Handshake(Com, pwd);
            if (result != null)
            {
                var res = result.Success;
            }
            Cps.GotoDownload(Com, DeviceIsReadyToUpdate, DeviceFeedback);
        }
        /// <summary>
        /// Called by the device link, possibly off the renderer's thread, so the re-render goes
        /// through InvokeAsync.
        /// </summary>
        private async Task DeviceFeedback(string text)
        {
            DebugInfo += text;
            await InvokeAsync(StateHasChanged);
        }

        string alertColor = "deep-orange";

        /// <summary>
        /// Restores the step 2 alert to its opening warning and closes the port; the next
        /// ReadyToDownload creates a new Cps anyway.
        /// </summary>
        private async Task GotoFirstStep()
        {
            _step = 1;
            alertColor = "deep-orange";
            AlertText = T("UpdateFirmwareAlert");

            Cps.ClosePort();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Runs after a transfer has finished or when none was started; it swaps in a fresh Cps on
        /// the same port and sends "4", the value UpdateOptions labels ReturnSystem, before showing
        /// step 3.
        /// </summary>
        private async Task GotoFinishStep()
        {
            // A transfer still running keeps the page on step 2.
            if (transfer is { IsCompleted: false })
            {
                // The info modal opens over step 2 and nothing else changes, so the user can press
                // Next again later.
                ErrorText = T("Firmware download is not finished");
                dialog = true;
                return;
            }
            Cps.ClosePort();
            Cps = CpsService.NewCps(Spec);
            Cps.OpenPort(Com);
            Cps.SendData("4");

            _step = 3;
            // A failed transfer, or none started, is reported here rather than the success text.
            ResultAlert = transferOk != true ? T("Firmware download failed") : T("SuccessAlert");
            // For example, a transfer that threw before reporting leaves transferOk null, so this
            // shows deep-orange with the failure text; only true gives green with the success
            // text.
            ResultAlertColor = transferOk != true ? "deep-orange" : "green";
            await Task.CompletedTask;
        }
        private async Task FinishDownload()
        {

            await Task.CompletedTask;
        }
        /// <summary>
        /// 释放串口
        /// </summary>
        void IDisposable.Dispose()
        {
            Cps?.ClosePort();
        }

        /// <summary>
        /// Callback from GotoDownload; turns the step 2 alert green with the ready text, through
        /// InvokeAsync because the caller may not be on the renderer's thread.
        /// </summary>
        private async Task DeviceIsReadyToUpdate()
        {
            alertColor = "green";
            AlertText = T("UpdateFirmwareIsReady");
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// A null result from the picker leaves FilePath and fileContent unchanged; otherwise the
        /// whole file is read as text before the method returns.
        /// </summary>
        private async Task OpenFilePicker()
        {
            selectedFile = await FileService.SelectFile();
            if (selectedFile != null)
            {
                FilePath = selectedFile;
                fileContent = await File.ReadAllTextAsync(selectedFile);
            }
        }
        /// <summary>
        /// Color of the step 3 alert; GotoFinishStep overwrites it every time it reaches step 3.
        /// </summary>
        string ResultAlertColor { set; get; } = "green";
        // The running or last transfer, and its result (null until it reports one).
        private Task transfer;
        /// <summary>
        /// Written by DownloadFinish; cleared by ReadyToDownload and StartDownload so only the
        /// newest transfer's outcome counts.
        /// </summary>
        private bool? transferOk;
        /// <summary>
        /// Sends the chosen option over the open link, waits a second, and reads the baud rate from
        /// that link before checking Com and FilePath. Then it closes the link, waits again and
        /// starts a Ymodem upload on the thread pool, returning at once; the task is kept in
        /// transfer for GotoFinishStep.
        /// </summary>
        private void StartDownload()
        {
            Cps.SendData(UserOption);
            // Blocks the calling thread for one second after sending the option.
            Task.Delay(1000).Wait();
            var baudrate = Cps.GetBaudRate();

            // This check and the next run after the option has already been sent; each one opens
            // the info modal and returns without starting a transfer.
            if (string.IsNullOrWhiteSpace(Com))
            {

                ErrorText = T("Serial port is not connected");
                dialog = true;
                return;
            }
            if (string.IsNullOrWhiteSpace(FilePath))
            {
                ErrorText = T("No firmware to upgrade has been selected");
                dialog = true;
                return;
            }
            else
            {
                // The Cps port is released because Ymodem is handed the port name and opens it
                // itself.
                Cps.ClosePort();
                Task.Delay(1000).Wait();
                var ymodem = new Ymodem(1, 128, null);

                ymodem.Path = FilePath;
                ymodem.PortName = Com;
                // The baud rate comes from the Cps link read before it was closed.
                ymodem.BaudRate = baudrate;

                // Both callbacks run on the transfer's thread and use InvokeAsync to re-render.
                ymodem.DownloadProgress = DownloadProgress;
                ymodem.DownloadResult = DownloadFinish;


                // Cleared just before the new task starts, so a result left over from an earlier
                // run cannot show in step 3.
                transferOk = null;
                // An exception inside YmodemUploadFile stays in this task; the task then counts as
                // completed with transferOk still null, which step 3 reports as a failure.
                transfer = Task.Run(() =>
                {
                    ymodem.YmodemUploadFile();
                });



            }


        }
        /// <summary>
        /// The first progress report makes the bar appear; the value is shown as given, with no
        /// scaling.
        /// </summary>
        private async Task DownloadProgress(int prog)
        {
            ShowProgress = true;
            ProgressVal = prog;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Result callback from the Ymodem transfer; records the outcome in transferOk before
        /// anything else, so GotoFinishStep sees it once the task completes.
        /// </summary>
        private async Task DownloadFinish(bool status)
        {
            // Only a successful result hides the bar, resets it to 0 and turns the alert green. A
            // false status shows the info dialog and leaves the bar and alert text as they were.
            transferOk = status;
            if (!status)
            {
                ErrorText = T("Firmware download failed");
                dialog = true;
                await InvokeAsync(StateHasChanged);
                return;
            }
            ShowProgress = false;
            ProgressVal = 0;
            alertColor = "green";
            AlertText = T("DownloadSuccessAlert");
            await InvokeAsync(StateHasChanged);
        }
    }
}
