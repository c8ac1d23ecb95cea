/*
 * Razor page at /H1/Firmware that sends a firmware file to a device over a serial port. On load it
 * reads the port and the device spec from session storage and lists the serial ports it finds. The
 * user picks a port and a file, then StartDownload checks both, builds a read password from two
 * stored values and performs a handshake. If the handshake succeeds, the transfer runs on a
 * background task and reports through DownloadProgress, which moves the bar forward or ends in
 * DownloadFinish or an error snackbar. State changed from that callback is pushed to the UI with
 * InvokeAsync(StateHasChanged), so the page built in BuildRenderTree redraws from ShowProgress,
 * ProgressVal, Com and FilePath.
 */
using BlazorComponent;
using CpsHelper.Abstract;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Collections;

namespace ZentaRo.Pages.H1.Tool;

[Route("/H1/Firmware")]
public class Firmware : ProComponentBase
{
    #region Services
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    #endregion

    /// <summary>
    /// Items for the port select; label and value are both the port name. GetPortList rebuilds it
    /// in place, so the select keeps the same list instance.
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();

    /// <summary>
    /// Controls whether BuildRenderTree emits the progress bar at all; it is set before the
    /// transfer starts and cleared when it finishes or fails.
    /// </summary>
    private bool ShowProgress { get; set; } = false;

    /// <summary>
    /// Bar position in percent, 0–100. It only moves forward during a transfer and is reset to 0 at
    /// the end, so the next run starts from an empty bar.
    /// </summary>
    private double ProgressVal { get; set; } = 0;
    private SerialOperationStreamUtil serial;
    /// <summary>
    /// Two-way bound to the modal's Value; the modal's ValueChanged and its OK button both write it
    /// back.
    /// </summary>
    private bool dialog;
    private string ErrorText { get; set; }
    private string AlertText { get; set; }
    private string ResultAlert { get; set; }
    /// <summary>
    /// Bound to the option select. The default "1" matches the value of the only entry that
    /// OnInitializedAsync adds to UpdateOptions.
    /// </summary>
    private string UserOption { get; set; } = "1";
    private string FilePath { get; set; }
    private string Com { get; set; }
    /// <summary>
    /// Read from session storage and sent with the handshake. It also picks the description text
    /// key, so "StartUpdateInfo-" + Spec; a null Spec yields the key "StartUpdateInfo-".
    /// </summary>
    private string Spec { get; set; }
    private bool overlay;
    private bool Step1Disabled { get; set; }
    private string DebugInfo = string.Empty;
    private ICps Cps { get; set; }
    private string selectedFile;
    private IList<SelectItem> UpdateOptions { get; set; }
    private string fileContent;
    private string alertColor = "deep-orange";
    private String ResultAlertColor { get; set; } = "green";
    /// <summary>
    /// Runs once when the page is created. Com and Spec come from session storage, so a port chosen
    /// elsewhere is preselected; if none is stored, Com stays empty until the user picks one, and
    /// StartDownload refuses to run.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // One option whose value is "1", the same as UserOption's default.
        UpdateOptions = new List<SelectItem>();
        UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
        Com = await SessionStorageSer.GetItem<string>("Com");
        Spec = await SessionStorageSer.GetItem<string>("Spec");
        AlertText = T("UpdateH1FirmwareAlert");
        GetPortList();
    }

    /// <summary>
    /// Clears and refills comList from the ports that SerialCheck reports. Com is not cleared, so a
    /// port that has disappeared can stay selected until the user changes it.
    /// </summary>
    public void GetPortList()
    {
        comList.Clear();
        // The serial helper is created lazily on the first call and reused on later refreshes.
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        IList<string> list = SerialOperationStreamUtil.SerialCheck();
        foreach (var item in list)
        {
            comList.Add(new VMItem(item, item));
        }
        string.Format(T("N小时前"), 23);
    }
    /// <summary>
    /// Click handler of the refresh icon; it rescans the ports, which a user needs after plugging
    /// in a device once the page is open.
    /// </summary>
    private void RefreshPort()
    {
        GetPortList();
    }

    /// <summary>
    /// Asks the file service for a file path. A null result, such as a cancelled picker, leaves
    /// FilePath unchanged; the path input is also bound to FilePath, so a typed path is used the
    /// same way.
    /// </summary>
    private async Task OpenFilePicker()
    {
        selectedFile = await FileService.SelectDplFile();
        if (selectedFile != null)
        {
            try
            {
                FilePath = selectedFile;
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Download flow: port check, then file check, then password, handshake and transfer. Each
    /// failed check shows one error snackbar and stops, so no handshake is tried without both a
    /// port and a file.
    /// </summary>
    private async Task StartDownload()
    {
        if (string.IsNullOrWhiteSpace(Com))
        {
            await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
        }
        else
        {
            // FilePath is only checked for being blank here; whether the file exists is left to
            // the transfer.
            if (string.IsNullOrWhiteSpace(FilePath))
            {
                await ShowMsgInfo(T("SelectFile"), AlertTypes.Error);
            }
            else
            {
                // Both stored values are read on each click rather than cached, so a change to
                // either in session storage applies to the next download.
                string pwd_read= await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
                string pwd_write = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");

                // The final true argument selects the read variant of the password that the
                // handshake receives.
                string readPwd = PasswordUtil.GetPwd(pwd_read, pwd_write, true);

                // Handshake on the chosen port with the spec and derived password at 115200, the
                // same rate later passed to DownFirmware. Its bool result decides whether the
                // transfer starts at all.
                bool handShake = CpsService.DownHandshake(Com, Spec, readPwd, 115200);
                if (handShake)
                {
                    // The bar is shown and rendered before the transfer starts, so it is on screen
                    // when the first progress callback arrives.
                    ShowProgress = true;
                    await InvokeAsync(StateHasChanged);
                    // DownFirmware runs on a thread-pool thread so the UI thread stays free. Its
                    // progress callback therefore runs off the renderer's context, which is why
                    // DownloadProgress and DownloadFinish redraw through InvokeAsync.
                    await Task.Run(() =>
                    {
                        CpsService.DownFirmware(Com, FilePath,
                             async (prog) =>
                             {
                                 await DownloadProgress(prog);
                             }, 115200);
                    });
                }
                else
                {
                    // After a failed handshake the port list is rebuilt, so the select shows the
                    // ports present now before the error is displayed.
                    GetPortList();
                    await ShowMsgInfo(T("FirmwareStartLinkError"), AlertTypes.Error);
                }
            }
        }
    }

    /// <summary>
    /// Receives progress from the transfer. Values 0–100 drive the bar; 101 means finished and -1
    /// failed.
    /// </summary>
    private async Task DownloadProgress(int prog)
    {
        // 101 is outside the 0–100 bar range, so it can serve as the completion value without
        // being mistaken for progress.
        if (prog == 101)
        {
            await DownloadFinish(true);
        }
        else if (prog == -1)
        {
            // -1 reports a failed transfer (an error, a stall or the time limit): the bar is
            // hidden and the failure shown.
            ShowProgress = false;
            ProgressVal = 0;
            await InvokeAsync(StateHasChanged);
            await ShowMsgInfo(T("FirmwareStartLinkError"), AlertTypes.Error);
        }
        else
        {
            // Only a higher value is applied, so repeated or smaller reports cause no redraw and
            // never move the bar back. Example: after 40, a report of 35 leaves the bar at 40, and
            // 60 moves it to 60. The first report of 0 also causes no redraw, since 0 is not above
            // the starting 0.
            if (ProgressVal < prog)
            {
                ProgressVal = prog;
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    /// <summary>
    /// Called with true from DownloadProgress on 101. A false status changes nothing and shows
    /// nothing.
    /// </summary>
    private async Task DownloadFinish(bool status)
    {
        if (status)
        {
            ShowProgress = false;
            // Resetting to 0 matters because DownloadProgress only ever raises the value; without
            // it, the next run's bar would stay at 100.
            ProgressVal = 0;
            alertColor = "green";
            await InvokeAsync(StateHasChanged);
            await ShowMsgInfo(T("DownloadSuccessAlert"), AlertTypes.Success);
        }
    }

    /// <summary>
    /// Every message on the page goes through here as a snackbar, with the same fixed arguments
    /// false and 5000.
    /// </summary>
    private async Task ShowMsgInfo(string content, AlertTypes type)
    {
        await PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }

    /// <summary>
    /// Builds the page by hand. The sequence numbers are constant for each position, because Blazor
    /// diffs renders by them; they must stay unchanged when content is edited. The structure is a
    /// modal that shows ErrorText, then a card with the description and four rows: port select with
    /// refresh, path input with file button, option select with download button, and the progress
    /// bar.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PModal>(0);
        builder.AddComponentParameter(1, "Title", T("Info"));
        builder.AddComponentParameter(2, "Width", (StringNumber)500);
        builder.AddComponentParameter(3, "Value", dialog);
        // Two-way binding: the modal writes its open state back into dialog, so closing it from
        // its own controls keeps the field in step.
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => dialog = __value, dialog)));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MxCard>(6);
            __builder2.AddComponentParameter(7, "Elevation", (StringNumber)0);
            __builder2.AddAttribute(8, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MxCardText>(9);
                __builder3.AddAttribute(10, "ChildContent", (RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(11, ErrorText);
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(12, "\r\n            ");
                __builder3.OpenComponent<MxCardActions>(13);
                __builder3.AddAttribute(14, "ChildContent", (RenderFragment)(__builder4 =>
                {
                    __builder4.OpenComponent<MxSpacer>(15);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(16, "\r\n                ");
                    __builder4.OpenComponent<MxButton>(17);
                    __builder4.AddComponentParameter(18, "Color", "primary");
                    __builder4.AddComponentParameter(19, "Text", true);
                    // The OK button only closes the dialog; it does not clear ErrorText.
                    __builder4.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => dialog = false));
                    __builder4.AddAttribute(21, "ChildContent", (RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(22, T("OK"));
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\r\n\r\n");
        builder.OpenComponent<MCard>(24);
        builder.AddComponentParameter(25, "Class", "mb-12");
        builder.AddComponentParameter(26, "Height", (StringNumber)200);
        builder.AddComponentParameter(27, "Color", " lighten-1");
        builder.AddComponentParameter(28, "Elevation", (StringNumber)0);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MCardText>(30);
            __builder2.AddComponentParameter(31, "Class", "my-4 text-left ");
            __builder2.AddAttribute(32, "ChildContent", (RenderFragment)(__builder3 =>
            {
                // The translated text is cast to MarkupString, so it is inserted as HTML, not
                // encoded text; the key depends on Spec.
                __builder3.AddContent(33, (MarkupString)T("StartUpdateInfo-" + Spec));
                __builder3.AddMarkupContent(34, "\r\n                    ");
                __builder3.OpenComponent<MxContainer>(35);
                __builder3.AddAttribute(36, "ChildContent", (RenderFragment)(__builder4 =>
                {
                    __builder4.OpenComponent<MxRow>(37);
                    __builder4.AddAttribute(38, "ChildContent", (RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenComponent<MxCol>(39);
                        __builder5.AddAttribute(40, "ChildContent", (RenderFragment)(__builder6 =>
                        {
                            __builder6.OpenElement(41, "div");
                            __builder6.AddAttribute(42, "class", "d-flex flex-row");
                            // Port select filled from comList and bound two-way to Com, with a
                            // change callback and a value expression for the binding.
                            __Blazor.ZentaRo.Pages.H1.Tool.Firmware.TypeInference.CreateMxSelect_0(__builder6, 43, 44, comList, 45, item => item.Label, 46, item => item.Value, 47, T("Port"), 48, true, 49, Com, 50, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, __value => Com = __value, Com)), 51, (System.Linq.Expressions.Expression<System.Func<string>>)(() => Com));
                            __builder6.AddMarkupContent(52, "\r\n                                    ");
                            __builder6.OpenComponent<MButton>(53);
                            __builder6.AddComponentParameter(54, "Icon", true);
                            __builder6.AddComponentParameter(55, "Color", "green");
                            // The refresh button rescans ports through RefreshPort.
                            __builder6.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RefreshPort()));
                            __builder6.AddAttribute(57, "ChildContent", (RenderFragment)(__builder7 =>
                            {
                                __builder7.OpenComponent<MxIcon>(58);
                                __builder7.AddAttribute(59, "ChildContent", (RenderFragment)(__builder8 =>
                                {
                                    __builder8.AddContent(60, "iconfont mx-refresh");
                                }
                                ));
                                __builder7.CloseComponent();
                            }
                            ));
                            __builder6.CloseComponent();
                            __builder6.CloseElement();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(61, "\r\n                            ");
                        __builder5.OpenComponent<MxCol>(62);
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(63, "\r\n                         ");
                    __builder4.OpenComponent<MxRow>(64);
                    __builder4.AddAttribute(65, "ChildContent", (RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenComponent<MxCol>(66);
                        __builder5.AddAttribute(67, "ChildContent", (RenderFragment)(__builder6 =>
                        {
                            // Path input bound two-way to FilePath, so a typed path and one from
                            // OpenFilePicker land in the same field.
                            __Blazor.ZentaRo.Pages.H1.Tool.Firmware.TypeInference.CreateMxInput_1(__builder6, 68, 69, T("binFilePath"), 70, true, 71, FilePath, 72, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, __value => FilePath = __value, FilePath)), 73, (System.Linq.Expressions.Expression<System.Func<string>>)(() => FilePath));
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(74, "\r\n                        ");
                        __builder5.OpenComponent<MxCol>(75);
                        __builder5.AddAttribute(76, "ChildContent", (RenderFragment)(__builder6 =>
                        {
                            __builder6.OpenComponent<MxButton>(77);
                            __builder6.AddComponentParameter(78, "Color", "primary");
                            // Opens the file picker; the chosen path shows in the input above once
                            // the handler completes and the page rerenders.
                            __builder6.AddComponentParameter(79, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
                            __builder6.AddAttribute(80, "ChildContent", (RenderFragment)(__builder7 =>
                            {
                                __builder7.AddContent(81, T("SelectFile"));
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(82, "\r\n                    ");
                    __builder4.OpenComponent<MxRow>(83);
                    __builder4.AddAttribute(84, "ChildContent", (RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenComponent<MxCol>(85);
                        __builder5.AddAttribute(86, "ChildContent", (RenderFragment)(__builder6 =>
                        {
                            // Option select over UpdateOptions bound to UserOption; StartDownload
                            // does not read UserOption.
                            __Blazor.ZentaRo.Pages.H1.Tool.Firmware.TypeInference.CreateMxSelect_2(__builder6, 87, 88, UpdateOptions, 89, item => item.Label, 90, item => item.Value, 91, true, 92, UserOption, 93, EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, __value => UserOption = __value, UserOption)), 94, (System.Linq.Expressions.Expression<System.Func<string>>)(() => UserOption));
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(95, "\r\n                        ");
                        __builder5.OpenComponent<MxCol>(96);
                        __builder5.AddAttribute(97, "ChildContent", (RenderFragment)(__builder6 =>
                        {
                            __builder6.OpenComponent<MxButton>(98);
                            __builder6.AddComponentParameter(99, "Color", "primary");
                            // Starts the download flow. A second click is not blocked while a
                            // transfer is running.
                            __builder6.AddComponentParameter(100, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartDownload));
                            __builder6.AddAttribute(101, "ChildContent", (RenderFragment)(__builder7 =>
                            {
                                __builder7.AddContent(102, T("Download"));
                            }
                            ));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(103, "\r\n                      ");
                    __builder4.OpenComponent<MxRow>(104);
                    __builder4.AddAttribute(105, "ChildContent", (RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenComponent<MxCol>(106);
                        __builder5.AddAttribute(107, "ChildContent", (RenderFragment)(__builder6 =>
                        {

                            // The bar exists only while ShowProgress is true, so it vanishes
                            // entirely rather than showing 0 between runs.
                            if (ShowProgress == true)
                            {
                                __builder6.OpenComponent<MxProgress>(108);
                                // pointer-events: none stops the user clicking the bar, so its
                                // value only changes through ProgressVal.
                                __builder6.AddComponentParameter(109, "Style", "pointer-events: none;");
                                __builder6.AddComponentParameter(110, "Value", ProgressVal);
                                // ValueChanged writes any value the bar reports back into
                                // ProgressVal, keeping the field and the control the same.
                                __builder6.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ProgressVal = __value, ProgressVal)));
                                __builder6.CloseComponent();
                            }
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        builder.CloseComponent();
    }
}
