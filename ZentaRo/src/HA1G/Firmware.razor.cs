/*
 * Runs a three-step firmware update for a device on a serial port. Step 1 performs a handshake and
 * asks the device to enter download mode. Step 2 lets the user pick a file and an update option,
 * then sends the file over YMODEM on the same port. Step 3 sends the device the value "4" and
 * reports the result. Com and Spec are read from session storage once, and a shared Cps instance
 * is rebuilt at steps 1 and 3. Callbacks from Cps and Ymodem update fields and re-render through
 * InvokeAsync, and downloadTask and downloadOk carry the transfer's outcome into step 3.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZentaRo.Model.VM;
using Mxl.Web.Components;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Utils;
using ZentaRo.Core;
using System.IO;
using CpsHelper.Abstract;
using ZentaRo.Services;
using System.Buffers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using BlazorComponent;
using ZentaRo.Model;

namespace ZentaRo.Pages.HA1G
{
    /// <summary>
    /// The class is not partial, so its whole UI is produced by the BuildRenderTree override below.
    /// </summary>
    [Route("/HA1G/Firmware")]
    public class Firmware : ProComponentBase, IDisposable
    {

        #region 注入服务

        [Inject]
        private UtilService UtilSer { get; set; }

        /// <summary>
        /// Supplies the file picker used by OpenFilePicker. A null result there means no file was
        /// chosen.
        /// </summary>
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        /// <summary>
        /// Supplies the Com and Spec values read at initialization, and the Pwd_FreqRead and
        /// Pwd_FreqWrite values read before each handshake. This page only reads these keys and
        /// never writes them.
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        #region 输入参数

        /// <summary>
        /// Dialog对话框弹出
        /// </summary>
        private bool dialog = false;

        /// <summary>
        /// 页面加载遮罩层
        /// </summary>
        private bool overlay = false;


        /// <summary>
        /// 进度条
        /// </summary>
        protected bool ShowProgress { get; set; } = false;

        /// <summary>
        /// 进度条的数值
        /// </summary>
        private int ProgressVal { get; set; } = 0;

        /// <summary>
        /// 错误文本
        /// </summary>
        private string ErrorText { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        private string AlertText { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        private string ResultAlert { get; set; }

        /// <summary>
        /// 提示框颜色
        /// </summary>
        private string alertColor = "deep-orange";

        /// <summary>
        /// 结果提示框颜色
        /// </summary>
        private string ResultAlertColor { get; set; } = "green";

        /// <summary>
        /// 选择的文件
        /// </summary>
        private string selectedFile;

        /// <summary>
        /// 文件内容
        /// </summary>
        private string fileContent;

        /// <summary>
        /// 文件地址
        /// </summary>
        private string FilePath { get; set; }
        #endregion

        /// <summary>
        /// 串口字符串
        /// </summary>
        private string Com { get; set; }

        /// <summary>
        /// 规格字符串
        /// </summary>
        private string Spec { get; set; }

        #region 第一步变量

        /// <summary>
        /// 选项条禁用 
        /// </summary>
        private bool Step1Disabled { get; set; }

        /// <summary>
        /// Cps服务
        /// </summary>
        private ICps Cps { get; set; }

        /// <summary>
        /// 下载选项
        /// </summary>
        private IList<SelectItem> UpdateOptions { get; set; }

        /// <summary>
        /// 用户选择的升级选项
        /// </summary>
        private string UserOption { get; set; } = "1";

        #endregion

        #region 页面布局

        /// <summary>
        /// 页面渲染
        /// </summary>
        /// <param name="builder"></param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The error modal is built outside the stepper, so it can appear over any step. A
            // handler opens it by filling ErrorText and setting dialog to true. Both the
            // ValueChanged callback and the OK button write false back to close it.
            builder.OpenComponent<PModal>(0);
            builder.AddComponentParameter(1, "Title", T("Info"));
            builder.AddComponentParameter(2, "Width", (StringNumber)500);
            builder.AddComponentParameter(3, "Value", dialog);
            // This two-way binding keeps dialog in sync when the modal closes itself. Without it,
            // the next render would pass the stale true value back in.
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<MxCard>(6);
                builder2.AddComponentParameter(7, "Elevation", (StringNumber)0);
                builder2.AddAttribute(8, "ChildContent", (RenderFragment)(builder3 =>
                {
                    // Sequence numbers must stay fixed for each call site and must increase within
                    // a fragment, because Blazor diffs renders by them. When inserting components,
                    // pick numbers that are unused in the same fragment.
                    builder3.OpenComponent<MxCardText>(9);
                    builder3.AddAttribute(10, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(11, ErrorText)));
                    builder3.CloseComponent();
                    builder3.OpenComponent<MxCardActions>(13);
                    builder3.AddAttribute(14, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<MxSpacer>(15);
                        builder4.CloseComponent();
                        builder4.OpenComponent<MxButton>(17);
                        builder4.AddComponentParameter(18, "Color", "primary");
                        builder4.AddComponentParameter(19, "Text", true);
                        builder4.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { dialog = false; }));
                        builder4.AddAttribute(21, "ChildContent", (RenderFragment)(builder5 => builder5.AddContent(22, T("OK"))));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
            }));
            builder.CloseComponent();

            // The stepper's Value is _step, so every handler that changes _step moves the visible
            // panel on the next render.
            builder.OpenComponent<MStepper>(24);
            builder.AddComponentParameter(25, "Value", _step);
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<MStepperHeader>(27);
                builder2.AddAttribute(28, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<MStepperStep>(29);
                    builder3.AddComponentParameter(30, "Step", 1);
                    // Example: with _step at 2, header 1 shows as complete and header 2 does not.
                    // Header 3 has no Complete flag at all.
                    builder3.AddComponentParameter(31, "Complete", _step > 1);
                    builder3.AddAttribute(32, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(33, T("Ready"))));
                    builder3.CloseComponent();
                    builder3.OpenComponent<MDivider>(35);
                    builder3.CloseComponent();
                    builder3.OpenComponent<MStepperStep>(37);
                    builder3.AddComponentParameter(38, "Step", 2);
                    builder3.AddComponentParameter(39, "Complete", _step > 2);
                    builder3.AddAttribute(40, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(41, T("Download"))));
                    builder3.CloseComponent();
                    builder3.OpenComponent<MDivider>(43);
                    builder3.CloseComponent();
                    builder3.OpenComponent<MStepperStep>(45);
                    builder3.AddComponentParameter(46, "Step", 3);
                    builder3.AddAttribute(47, "ChildContent", (RenderFragment)(builder4 => builder4.AddContent(48, T("Restart"))));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.OpenComponent<MStepperItems>(50);
                builder2.AddAttribute(51, "ChildContent", (RenderFragment)(builder3 =>
                {
                    // 第1步
                    builder3.OpenComponent<MStepperContent>(52);
                    // This is the step 1 panel: a localized intro and a Next button that runs
                    // ReadyToDownload.
                    builder3.AddComponentParameter(53, "Step", 1);
                    builder3.AddAttribute(54, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<MCard>(55);
                        builder4.AddComponentParameter(56, "Class", "mb-12");
                        builder4.AddComponentParameter(57, "Height", (StringNumber)200);
                        builder4.AddComponentParameter(58, "Color", " lighten-1");
                        builder4.AddComponentParameter(59, "Elevation", (StringNumber)0);
                        builder4.AddAttribute(60, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MCardText>(61);
                            builder5.AddComponentParameter(62, "Class", "my-4 text-left ");
                            // The casts to MarkupString make the localized StartUpdateInfo text
                            // render as raw HTML rather than escaped text.
                            builder5.AddAttribute(63, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(64, (MarkupString)T("StartUpdateInfo"))));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                        builder4.OpenComponent<MButton>(66);
                        builder4.AddComponentParameter(67, "Color", "primary");
                        builder4.AddComponentParameter(68, "Disabled", Step1Disabled);
                        // ReadyToDownload sets _step to 2 before its first await. As a result, the
                        // step 2 panel can render while the session reads and the handshake are
                        // still pending.
                        builder4.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ReadyToDownload));
                        builder4.AddAttribute(70, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.AddContent(71, T("NextStep"));
                            builder5.AddMarkupContent(72, "\u3000");
                            builder5.OpenComponent<MxIcon>(73);
                            builder5.AddComponentParameter(74, "XSmall", true);
                            builder5.AddAttribute(75, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(76, "fa-solid  fa-chevron-right")));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();

                    // 第2步
                    builder3.OpenComponent<MStepperContent>(78);
                    // The step 2 panel holds a status alert, the file path with its picker, the
                    // option selector with the Download button, and the progress bar.
                    builder3.AddComponentParameter(79, "Step", 2);
                    builder3.AddAttribute(80, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<MCard>(81);
                        builder4.AddComponentParameter(82, "Class", "mb-12");
                        builder4.AddComponentParameter(83, "Height", (StringNumber)200);
                        builder4.AddComponentParameter(84, "Color", " lighten-1");
                        builder4.AddComponentParameter(85, "Elevation", (StringNumber)0);
                        builder4.AddAttribute(86, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MAlert>(87);
                            builder5.AddComponentParameter(88, "Text", true);
                            builder5.AddComponentParameter(89, "Outlined", true);
                            // alertColor and AlertText form the step 2 status line. It starts
                            // deep-orange with the waiting text, DeviceIsReadyToUpdate turns it
                            // green, and DownloadFinish sets it green or deep-orange.
                            builder5.AddComponentParameter(90, "Color", alertColor);
                            builder5.AddAttribute(91, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(92, AlertText)));
                            builder5.CloseComponent();

                            builder5.OpenComponent<MxRow>(94);
                            builder5.AddAttribute(95, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                builder6.OpenComponent<MxCol>(96);
                                builder6.AddAttribute(97, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenComponent<MxInput<string>>(98);
                                    builder7.AddComponentParameter(99, "Label", T("binFilePath"));
                                    // The field is read-only, so FilePath changes only through
                                    // OpenFilePicker, even though ValueChanged is still bound.
                                    builder7.AddComponentParameter(100, "Readonly", true);
                                    builder7.AddComponentParameter(101, "Value", FilePath);
                                    builder7.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                                    builder7.AddComponentParameter(103, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                                builder6.OpenComponent<MxCol>(105);
                                builder6.AddAttribute(106, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenComponent<MxButton>(107);
                                    builder7.AddComponentParameter(108, "Color", "primary");
                                    builder7.AddComponentParameter(109, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
                                    builder7.AddAttribute(110, "ChildContent", (RenderFragment)(builder8 => builder8.AddContent(111, T("SelectFile"))));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.CloseComponent();

                            builder5.OpenComponent<MxRow>(113);
                            builder5.AddAttribute(114, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                builder6.OpenComponent<MxCol>(115);
                                builder6.AddAttribute(116, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    // Items come from UpdateOptions. The selected Value string
                                    // ("1", "2" or "4") is what StartDownload sends to the device.
                                    builder7.OpenComponent<MxSelect<SelectItem, string, string>>(117);
                                    builder7.AddComponentParameter(118, "Items", UpdateOptions);
                                    builder7.AddComponentParameter(119, "ItemText", new Func<SelectItem, string>(u => u.Label));
                                    builder7.AddComponentParameter(120, "ItemValue", new Func<SelectItem, string>(u => u.Value));
                                    builder7.AddComponentParameter(121, "Value", UserOption);
                                    builder7.AddComponentParameter(122, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UserOption = value));
                                    builder7.AddComponentParameter(123, "ValueExpression", (Expression<Func<string>>)(() => UserOption));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                                builder6.OpenComponent<MxCol>(125);
                                builder6.AddAttribute(126, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenComponent<MxButton>(127);
                                    builder7.AddComponentParameter(128, "Color", "primary");
                                    // StartDownload is synchronous and includes two one-second
                                    // waits, so the UI re-renders only after it returns. The
                                    // transfer itself then runs inside Task.Run.
                                    builder7.AddComponentParameter(129, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartDownload));
                                    builder7.AddAttribute(130, "ChildContent", (RenderFragment)(builder8 => builder8.AddContent(131, T("Download"))));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.CloseComponent();

                            builder5.OpenComponent<MxRow>(133);
                            builder5.AddAttribute(134, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                builder6.OpenComponent<MxCol>(135);
                                builder6.AddAttribute(136, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    // The bar is absent until the first DownloadProgress call sets
                                    // ShowProgress. DownloadFinish removes it again.
                                    if (ShowProgress)
                                    {
                                        builder7.OpenComponent<MxProgress>(137);
                                        builder7.AddComponentParameter(138, "Value", (double)ProgressVal);
                                        builder7.AddComponentParameter(139, "Style", "pointer-events: none;");
                                        builder7.CloseComponent();
                                    }
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();

                        builder4.OpenComponent<MButton>(141);
                        builder4.AddComponentParameter(142, "Outlined", true);
                        // Back returns to step 1 and closes the Cps port. It does not wait for or
                        // stop a transfer started by StartDownload.
                        builder4.AddComponentParameter(143, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GotoFirstStep));
                        builder4.AddAttribute(144, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MxIcon>(145);
                            builder5.AddComponentParameter(146, "XSmall", true);
                            builder5.AddAttribute(147, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(148, "fa-solid fa-chevron-left")));
                            builder5.CloseComponent();
                            builder5.AddMarkupContent(149, "\u3000");
                            builder5.AddContent(150, T("LastStep"));
                        }));
                        builder4.CloseComponent();

                        builder4.OpenComponent<MButton>(152);
                        builder4.AddComponentParameter(153, "Color", "primary");
                        // This button is enabled whether or not a transfer has been started or has
                        // finished.
                        builder4.AddComponentParameter(154, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GotoFinishStep));
                        builder4.AddAttribute(155, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.AddContent(156, T("NextStep"));
                            builder5.AddMarkupContent(157, "\u3000");
                            builder5.OpenComponent<MxIcon>(158);
                            builder5.AddComponentParameter(159, "XSmall", true);
                            builder5.AddAttribute(160, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(161, "fa-solid fa-chevron-right")));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();

                    // 第3步
                    builder3.OpenComponent<MStepperContent>(163);
                    // The step 3 panel shows the result alert and a Finish button.
                    builder3.AddComponentParameter(164, "Step", 3);
                    builder3.AddAttribute(165, "ChildContent", (RenderFragment)(builder4 =>
                    {
                        builder4.OpenComponent<MCard>(166);
                        builder4.AddComponentParameter(167, "Class", "mb-12");
                        builder4.AddComponentParameter(168, "Height", (StringNumber)200);
                        builder4.AddComponentParameter(169, "Color", "  lighten-1");
                        builder4.AddComponentParameter(170, "Elevation", (StringNumber)0);
                        builder4.AddAttribute(171, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MAlert>(172);
                            builder5.AddComponentParameter(173, "Text", true);
                            builder5.AddComponentParameter(174, "Outlined", true);
                            // ResultAlertColor and ResultAlert are set only in GotoFinishStep, so
                            // they show the outcome as it stood when step 3 was entered.
                            builder5.AddComponentParameter(175, "Color", ResultAlertColor);
                            builder5.AddAttribute(176, "ChildContent", (RenderFragment)(builder6 => builder6.AddContent(177, ResultAlert)));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();

                        builder4.OpenComponent<MButton>(179);
                        builder4.AddComponentParameter(180, "Color", "primary");
                        // Finish returns to step 1, but FilePath and the step 2 alert keep the
                        // values DownloadFinish left. downloadOk is cleared by ReadyToDownload on
                        // the next run.
                        builder4.AddComponentParameter(181, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, FinishDownload));
                        builder4.AddAttribute(182, "ChildContent", (RenderFragment)(builder5 => builder5.AddContent(183, T("Finish"))));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
        }

        #endregion


        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        protected async override Task OnInitializedAsync()
        {
            // Only the Value strings go to the device: StartDownload sends the selected one
            // through Cps.SendData, and GotoFinishStep sends "4". The labels are localized display
            // text only.
            UpdateOptions = new List<SelectItem>();
            UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
            UpdateOptions.Add(new SelectItem(T("UpdateConfiguration"), "2"));
            UpdateOptions.Add(new SelectItem(T("ReturnSystem"), "4"));
            // Com and Spec are read once here. ReadyToDownload, StartDownload and GotoFinishStep
            // all use these cached values, so later changes in session storage are not seen by
            // this component instance.
            Com = await SessionStorageSer.GetItem<string>("Com");
            Spec = await SessionStorageSer.GetItem<string>("Spec");
            // Together with the deep-orange initial alertColor, this sets step 2's waiting state
            // before the device reports ready.
            AlertText = T("UpdateFirmwareAlert");
        }


        #region 通用逻辑
        /// <summary>
        /// 当前步骤
        /// </summary>
        private int _step = 1;
        /// <summary>
        /// This field accumulates, by concatenation, every text chunk passed to DeviceFeedback.
        /// Nothing in this class resets it between runs.
        /// </summary>
        private string DebugInfo = string.Empty;

        /// <summary>
        /// 固件传输任务
        /// </summary>
        private Task downloadTask;

        /// <summary>
        /// 固件传输结果（未结束时为 null）
        /// </summary>
        private bool? downloadOk;

        #endregion

        #region 第1步


        /// <summary>
        /// 准备下载
        /// </summary>
        /// <returns></returns>
        private async Task ReadyToDownload()
        {
            // _step is set before any await so the click moves the UI to step 2 at once.
            // downloadOk is cleared so a result from an earlier run cannot reach step 3.
            _step = 2;
            downloadOk = null;
            string r = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
            string w = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");
            // The handshake password is derived from both stored values by PasswordUtil.GetPwd.
            string pwd = PasswordUtil.GetPwd(r, w, true);

            //创建cps实例
            Cps?.ClosePort();
            // The null-conditional close just above covers the first click, when Cps is still
            // null. The new instance is built from the cached Spec.
            Cps = CpsService.NewCps(Spec);
            // The handshake result is not checked; GotoDownload is called whatever it returns, and
            // readiness is signalled only through the DeviceIsReadyToUpdate callback. It is awaited:
            // the handshake opens and closes the port, and GotoDownload opens it after that.
            var handshake_result = await Cps.Handshake(Com, pwd);
            // Cps invokes DeviceIsReadyToUpdate and DeviceFeedback. Both re-render through
            // InvokeAsync, so they work from whatever thread Cps calls them on.
            Cps.GotoDownload(Com, DeviceIsReadyToUpdate, DeviceFeedback);
        }

        /// <summary>
        /// 随着下载进行，看看显示什么文字
        /// </summary>
        /// <param name="text"></param>
        private async Task DeviceFeedback(string text)
        {
            // Text is appended rather than replaced, so DebugInfo grows with each callback over
            // the component's lifetime.
            DebugInfo += text;
            await InvokeAsync(StateHasChanged);

        }

        /// <summary>
        /// 返回到第1步
        /// </summary>
        private async Task GotoFirstStep()
        {
            // Step 2's alert is restored to its initial waiting colour and text, so a later return
            // to step 2 does not show the ready or result text from this run.
            _step = 1;
            alertColor = "deep-orange";
            AlertText = T("UpdateFirmwareAlert");
            // Closing the port ends the session GotoDownload opened. The next Next click builds a
            // new Cps.
            Cps.ClosePort();
            await Task.CompletedTask;
        }

        /// <summary>
        /// 进入第3步
        /// </summary>
        private async Task GotoFinishStep()
        {
            // The port is closed and a fresh Cps is built for the same Spec because the previous
            // session's port was given up to the YMODEM transfer; the new instance only opens the
            // port and sends the restart command, with no handshake. A transfer still running is
            // awaited first, so the port is not opened while YMODEM holds it.
            if (downloadTask != null)
            {
                // If the transfer task faulted, the exception is rethrown here and the rest of
                // this method does not run, so the step stays at 2.
                await downloadTask;
            }
            Cps.ClosePort();
            Cps = CpsService.NewCps(Spec);
            // The fresh instance opens the cached Com port directly, with no handshake.
            Cps.OpenPort(Com);
            // "4" is the same value the ReturnSystem entry carries in UpdateOptions.
            Cps.SendData("4");
            _step = 3;
            // A failed transfer, or none started, is reported here rather than the success text.
            ResultAlert = downloadOk != true ? T("Firmware update failed") : T("SuccessAlert");
            // The colour uses the same test as the text, so the two always agree. For example,
            // null and false both give deep-orange.
            ResultAlertColor = downloadOk != true ? "deep-orange" : "green";
            await Task.CompletedTask;
        }


        /// <summary>
        /// 点击完成，窗口消失
        /// </summary>
        private async Task FinishDownload()
        {
            // This closes the port opened for step 3. Setting _step back to 1 shows the first
            // panel on the next render.
            Cps.ClosePort();
            _step = 1;
        }

        /// <summary>
        /// 释放串口
        /// </summary>
        void IDisposable.Dispose()
        {
            // Blazor calls this when the component is removed. The null-conditional covers leaving
            // the page before any Cps was created. A running downloadTask is neither awaited nor
            // cancelled here.
            Cps?.ClosePort();
        }

        #endregion

        #region 第2步

        /// <summary>
        /// 设备已经准备好,可以升级了
        /// </summary>
        /// <returns></returns>
        private async Task DeviceIsReadyToUpdate()
        {
            // This is the readiness callback passed to GotoDownload. The green alert is the cue
            // that the file can now be sent.
            alertColor = "green";

            AlertText = T("UpdateFirmwareIsReady");
            // InvokeAsync moves the re-render onto the renderer's context, whichever thread Cps
            // used for the callback.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        /// <returns></returns>
        private async Task OpenFilePicker()
        {
            // When SelectFile returns null, FilePath and fileContent keep their previous values.
            selectedFile = await FileService.SelectFile();
            if (selectedFile != null)
            {
                FilePath = selectedFile;
                // The whole file is read as text into fileContent, while the Ymodem transfer is
                // given only FilePath.
                fileContent = await System.IO.File.ReadAllTextAsync(selectedFile);
            }
        }

        /// <summary>
        /// 开始下载固件
        /// </summary>
        private void StartDownload()
        {
            // The chosen option goes out over the still-open Cps port before Com and FilePath are
            // checked. A one-second wait follows before the baud rate is read.
            Cps.SendData(UserOption);
            Task.Delay(1000).Wait();
            // The baud rate is read from Cps before the port is closed, so Ymodem opens Com at the
            // same speed.
            int baudRate = Cps.GetBaudRate();
            // Each validation failure fills ErrorText, opens the error modal and returns early.
            // The Cps port stays open and no transfer starts.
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
            // The port must be released before Ymodem opens Com itself. The second one-second wait
            // follows the close before the transfer object is built.
            Cps.ClosePort();
            Task.Delay(1000).Wait();
            // Ymodem receives the path, port name and baud rate, and reports back through two
            // callbacks. DownloadResult is the one that sets downloadOk.
            Ymodem ymodem = new Ymodem()
            {
                Path = FilePath,
                PortName = Com,
                BaudRate = baudRate,
                DownloadProgress = DownloadProgress,
                DownloadResult = DownloadFinish,
            };

            // downloadOk is cleared again just before the task starts, so GotoFinishStep never
            // reads a result left by an earlier transfer in the same visit.
            downloadOk = null;
            // Task.Run moves the transfer off the calling thread, and the task is kept so
            // GotoFinishStep can await it. Starting another download replaces the stored
            // reference.
            downloadTask = Task.Run(() => ymodem.YmodemUploadFile());

        }


        /// <summary>
        /// 固件下载进度
        /// </summary>
        /// <param name="prog"></param>
        /// <returns></returns>
        private async Task DownloadProgress(int prog)
        {
            // The first progress call makes the bar visible. Every call re-renders through
            // InvokeAsync because the transfer runs inside Task.Run.
            ShowProgress = true;
            ProgressVal = prog;
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// 固件下载结果
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private async Task DownloadFinish(bool status)
        {
            // A successful result shows the success alert; a failure hides the progress bar and
            // shows a failure alert.
            downloadOk = status;
            if (status)
            {
                // Both branches hide the bar and set ProgressVal to 0, so a retried transfer
                // starts its bar from 0 rather than the last value.
                ShowProgress = false;
                ProgressVal = 0;
                alertColor = "green";
                // This text only marks the file as sent. The command that ends download mode and
                // the step 3 result come later from GotoFinishStep.
                AlertText = T("DownloadSuccessAlert");
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                ShowProgress = false;
                ProgressVal = 0;
                alertColor = "deep-orange";
                // GotoFinishStep uses the same localized key, so step 2 and step 3 show the same
                // failure text.
                AlertText = T("Firmware update failed");
                await InvokeAsync(StateHasChanged);
            }
        }

        #endregion
    }
}
