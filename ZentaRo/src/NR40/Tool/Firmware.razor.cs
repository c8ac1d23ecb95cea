/*
 * Runs a firmware update page: the user picks a serial port, a file path and an update option,
 * then starts the download. Port names come from SerialOperationStreamUtil.SerialCheck. The
 * starting port and Spec come from session storage at initialization. StartDownload checks the
 * inputs, builds a handshake password from two session values and starts CpsService.DownFirmware
 * only if CpsService.DownHandshake succeeds. DownloadProgress is the transfer's callback: it
 * updates ShowProgress and ProgressVal, which BuildRenderTree reads to draw the bar, and it
 * reports failure or success through ShowMsgInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ZentaRo.Core;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Threading.Tasks;
using Avalonia.Controls;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using CpsService = ZentaRo.Core.CpsService;
using ZentaRo.Model;

namespace ZentaRo.Pages.NR40.Tool;

[Route("/NR40/Firmware")]
public class Firmware : ProComponentBase
{
    [Inject] UtilService UtilSer { get; set; }
    
    [Inject] AvaloniaFileService FileService { get; set; }
    
    [Inject] IPopupService PopupService { get; set; }
    
    [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
    
    [Inject]
    NavigationManager NavMan { get; set; }
    
    [Inject] ISessionStorageService SessionStorageSer { get; set; }
    
    [Inject] ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Created on the first GetPortList call and kept for the component's lifetime; later calls
    /// reuse it instead of replacing it.
    /// </summary>
    private SerialOperationStreamUtil serial;

    /// <summary>
    /// Bound two-way to the PModal's Value; the modal shows ErrorText, and its OK button sets this
    /// back to false.
    /// </summary>
    private bool dialog;

    /// <summary>
    /// Decides whether the progress bar is rendered at all. Each non-negative report sets it to
    /// true, and a failure report or DownloadFinish sets it back to false.
    /// </summary>
    private bool ShowProgress { get; set; }

    /// <summary>
    /// Holds the last value passed to DownloadProgress, cast to double for MxProgress.
    /// </summary>
    private int ProgressVal { get; set; }

    private string ErrorText { get; set; }

    private string AlertText { get; set; }

    private string ResultAlert { get; set; }


    /// <summary>
    /// The same list instance is always handed to the port select. GetPortList clears and refills
    /// it in place, so the component's Items reference never changes.
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();

    /// <summary>
    /// Set either by typing into the input or by OpenFilePicker; StartDownload will not run while
    /// it is null, empty or whitespace.
    /// </summary>
    private string FilePath { get; set; }


    /// <summary>
    /// 程序选项
    /// </summary>
    private string UserOption { get; set; } = "1";


    /// <summary>
    /// Starts with the session value under "Com", which need not match any entry in comList; the
    /// port select's ValueChanged overwrites it.
    /// </summary>
    private string Com { get; set; }

    /// <summary>
    /// Read from the session key "Spec". It is appended to "StartUpdateInfo-" to pick the intro
    /// text and passed to DownHandshake.
    /// </summary>
    private string Spec { get; set; }
    
    private string DebugInfo = string.Empty;

    private string alertColor = "deep-orange";

    private string ResultAlertColor { get; set; } = "green";

    private bool Step1Disabled { get; set; } = false;

    CpsHelper.Abstract.ICps Cps { get; set; }


    /// <summary>
    /// Filled in OnInitializedAsync with one entry whose value "1" equals UserOption's default, so
    /// the select starts with that entry chosen.
    /// </summary>
    private IList<SelectItem> UpdateOptions { get; set; }


    /// <summary>
    /// Builds the markup by hand: a modal for ErrorText, then a card with four rows (port, file,
    /// option with Download, progress). Each sequence number is fixed to its call site, which
    /// Blazor's diffing relies on, so renumbering or reusing one changes how updates are matched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PModal>(0);
        builder.AddComponentParameter(1, "Title", T("Info"));
        builder.AddComponentParameter(2, "Width", (StringNumber)500);
        builder.AddComponentParameter(3, "Value", dialog);
        // Together with Value this gives the modal two-way binding; closing it from inside writes
        // false back to dialog.
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { dialog = value; }));
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<MxCard>(6);
            modal.AddComponentParameter(7, "Elevation", (StringNumber)0);
            modal.AddComponentParameter(8, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(9);
                card.AddComponentParameter(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, ErrorText)));
                card.CloseComponent();

                card.OpenComponent<MxCardActions>(13);
                card.AddComponentParameter(14, "ChildContent", (RenderFragment)(actions =>
                {
                    actions.OpenComponent<MxSpacer>(15);
                    actions.CloseComponent();

                    actions.OpenComponent<MxButton>(17);
                    actions.AddComponentParameter(18, "Color", "primary");
                    actions.AddComponentParameter(19, "Text", true);
                    actions.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { dialog = false; }));
                    actions.AddComponentParameter(21, "ChildContent", (RenderFragment)(button => button.AddContent(22, T("OK"))));
                    actions.CloseComponent();
                }));
                card.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MCard>(24);
        builder.AddComponentParameter(25, "Class", "mb-12");
        builder.AddComponentParameter(26, "Height", (StringNumber)200);
        builder.AddComponentParameter(27, "Color", " lighten-1");
        builder.AddComponentParameter(28, "Elevation", (StringNumber)0);
        builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MCardText>(30);
            card.AddComponentParameter(31, "Class", "my-4 text-left ");
            card.AddComponentParameter(32, "ChildContent", (RenderFragment)(text =>
            {
                // The localized text is inserted as raw HTML. Its key depends on Spec, so Spec "X"
                // looks up "StartUpdateInfo-X".
                text.AddContent(33, (MarkupString)T("StartUpdateInfo-" + Spec));

                text.OpenComponent<MxContainer>(35);
                text.AddComponentParameter(36, "ChildContent", (RenderFragment)(container =>
                {
                    // 端口选择
                    container.OpenComponent<MxRow>(37);
                    container.AddComponentParameter(38, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(39);
                        row.AddComponentParameter(40, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenElement(41, "div");
                            col.AddAttribute(42, "class", "d-flex flex-row");

                            col.OpenComponent<MxSelect<VMItem, string, string>>(43);
                            col.AddComponentParameter(44, "Items", comList);
                            col.AddComponentParameter(45, "ItemText", new Func<VMItem, string>(u => u.Label));
                            col.AddComponentParameter(46, "ItemValue", new Func<VMItem, string>(u => u.Value));
                            col.AddComponentParameter(47, "Label", T("Port"));
                            col.AddComponentParameter(48, "Dense", true);
                            col.AddComponentParameter(49, "Value", Com);
                            col.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Com = value; }));
                            // Value, ValueChanged and ValueExpression together are the expanded
                            // form of a two-way bind; ValueExpression tells the select which field
                            // it is bound to.
                            col.AddComponentParameter(51, "ValueExpression", (Expression<Func<string>>)(() => Com));
                            col.CloseComponent();

                            col.OpenComponent<MButton>(53);
                            col.AddComponentParameter(54, "Icon", true);
                            col.AddComponentParameter(55, "Color", "green");
                            // Lets the user list ports again, for example after plugging in the
                            // device, without reloading the page.
                            col.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { RefreshPort(); }));
                            col.AddComponentParameter(57, "ChildContent", (RenderFragment)(button =>
                            {
                                button.OpenComponent<MxIcon>(58);
                                button.AddComponentParameter(59, "ChildContent", (RenderFragment)(icon => icon.AddContent(60, "iconfont mx-refresh")));
                                button.CloseComponent();
                            }));
                            col.CloseComponent();

                            col.CloseElement();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(62);
                        row.CloseComponent();
                    }));
                    container.CloseComponent();

                    // 文件选择
                    container.OpenComponent<MxRow>(64);
                    container.AddComponentParameter(65, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(66);
                        row.AddComponentParameter(67, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxInput<string>>(68);
                            col.AddComponentParameter(69, "Label", T("binFilePath"));
                            col.AddComponentParameter(70, "Dense", true);
                            col.AddComponentParameter(71, "Value", FilePath);
                            col.AddComponentParameter(72, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { FilePath = value; }));
                            col.AddComponentParameter(73, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(75);
                        row.AddComponentParameter(76, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(77);
                            col.AddComponentParameter(78, "Color", "primary");
                            // Passing the async method as an EventCallback makes Blazor await it
                            // and re-render afterwards, so a picked path appears in the input.
                            col.AddComponentParameter(79, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
                            col.AddComponentParameter(80, "ChildContent", (RenderFragment)(button => button.AddContent(81, T("SelectFile"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    container.CloseComponent();

                    // 升级选项
                    container.OpenComponent<MxRow>(83);
                    container.AddComponentParameter(84, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(85);
                        row.AddComponentParameter(86, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSelect<SelectItem, string, string>>(87);
                            col.AddComponentParameter(88, "Items", UpdateOptions);
                            col.AddComponentParameter(89, "ItemText", new Func<SelectItem, string>(u => u.Label));
                            col.AddComponentParameter(90, "ItemValue", new Func<SelectItem, string>(u => u.Value));
                            col.AddComponentParameter(91, "Value", UserOption);
                            col.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { UserOption = value; }));
                            col.AddComponentParameter(93, "ValueExpression", (Expression<Func<string>>)(() => UserOption));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(95);
                        row.AddComponentParameter(96, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxButton>(97);
                            col.AddComponentParameter(98, "Color", "primary");
                            // The same EventCallback handling means StartDownload's validation
                            // snackbars and handshake happen before the next automatic re-render.
                            col.AddComponentParameter(99, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartDownload));
                            col.AddComponentParameter(100, "ChildContent", (RenderFragment)(button => button.AddContent(101, T("Download"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    container.CloseComponent();

                    // 下载进度
                    container.OpenComponent<MxRow>(103);
                    container.AddComponentParameter(104, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(105);
                        row.AddComponentParameter(106, "ChildContent", (RenderFragment)(col =>
                        {
                            // The bar exists only while ShowProgress is true; otherwise the row
                            // renders an empty column.
                            if (ShowProgress)
                            {
                                col.OpenComponent<MxProgress>(107);
                                col.AddComponentParameter(108, "Value", (double)ProgressVal);
                                col.AddComponentParameter(109, "Style", " pointer-events: none;");
                                col.CloseComponent();
                            }
                        }));
                        row.CloseComponent();
                    }));
                    container.CloseComponent();
                }));
                text.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }


    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <returns></returns>
    protected override async Task OnInitializedAsync()
    {
        // A new list is built on every initialization, and the option labels are localized through
        // T at that point.
        UpdateOptions = new List<SelectItem>();
        UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
        // The value read here becomes the port preselection. If it is empty or whitespace,
        // StartDownload stops at its first check until a port is chosen.
        Com = await SessionStorageSer.GetItem<string>("Com"); 
        Spec = await SessionStorageSer.GetItem<string>("Spec"); 

        AlertText = T("UpdateNR40FirmwareAlert");
        // The port list is filled synchronously before the first render finishes, so the select
        // has entries as soon as the page appears.
        GetPortList();
    }

    public void GetPortList()
    {
        // Clearing first keeps repeated refreshes from duplicating entries. A port that disappears
        // is dropped from the list, but Com keeps its old value.
        comList.Clear();
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        // Each returned name is used as both label and value. For example, "COM3" becomes
        // VMItem("COM3", "COM3"), and choosing it sets Com to "COM3".
        var port_list = SerialOperationStreamUtil.SerialCheck();
        foreach (var port in port_list)
        {
            comList.Add(new VMItem(port, port));                
        }
    }

    /// <summary>
    /// 刷新端口
    /// </summary>
    private void RefreshPort()
    {
        // Runs from the refresh button's EventCallback, so the page re-renders with the new list
        // after it returns.
        GetPortList();
    }

    private string selectedFile;

    private async Task OpenFilePicker()
    {
        // A null result is ignored, so cancelling the picker keeps whatever path was already
        // entered.
        selectedFile = await FileService.SelectDplFile();
        if (selectedFile != null)
        {
            try
            {
                FilePath = selectedFile;
            }
            catch (Exception e)
            {
            }
        }
    }


    private async Task StartDownload()
    {
        // The port is checked before the file. Each failed check shows an error snackbar and
        // returns before any session read or device communication.
        if (string.IsNullOrWhiteSpace(Com))
        {
            await ShowMsgInfo($"{T("SelectPort")}", AlertTypes.Error);
            return;
        }

        if (string.IsNullOrWhiteSpace(FilePath))
        {
            await ShowMsgInfo($"{T("SelectFile")}", AlertTypes.Error);
            return;
        }
        // Both stored passwords are combined by PasswordUtil.GetPwd. Its result is the only
        // credential sent to the handshake.
        string pwd_read = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
        string pwd_write = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");
        var shake_pwd = PasswordUtil.GetPwd(pwd_read, pwd_write,true);
        // The handshake uses the same Com and the same 115200 value as the transfer below, and its
        // boolean result alone decides whether the transfer starts.
        var is_shake = CpsService.DownHandshake(Com, Spec, shake_pwd, 115200);
        if (is_shake)
        {
            // Progress is reported through DownloadProgress, and completion is detected there when
            // the value 101 arrives, not from this call returning.
            CpsService.DownFirmware(Com, FilePath, DownloadProgress, 115200);
        }
        else
        {
            // After a failed handshake the port list is rebuilt, so a port that has changed can be
            // picked again before the error is shown.
            Step1Disabled = true;
            GetPortList();
            await ShowMsgInfo($"{T("FirmwareStartLinkError")}",  AlertTypes.Error);
        }
    }
    
    
    /// <summary>
    /// 下载进度变化
    /// </summary>
    private async Task DownloadProgress(int prog)
    {
        // No ShowProgress = true happens on this path, so a failure report never makes the bar
        // reappear.
        if (prog == -1)
        {
            // -1 reports a failed transfer (an error, a stall or the time limit): the bar is
            // hidden and the failure shown.
            ShowProgress = false;
            ProgressVal = 0;
            // The component re-renders before the snackbar is queued. InvokeAsync runs
            // StateHasChanged on the component's synchronization context, which the renderer
            // requires when a report arrives from another thread.
            await InvokeAsync(StateHasChanged);
            await ShowMsgInfo($"{T("FirmwareStartLinkError")}", AlertTypes.Error);
            return;
        }
        // For example, a report of 42 shows the bar and sets it to 42. Any non-negative value,
        // including 100, leaves the bar visible.
        ShowProgress = true;
        ProgressVal = prog;

        // 101 comes once the last frame is answered and the program end sent (100 comes while
        // the last frame is still on its way). DownloadFinish resets ShowProgress and
        // ProgressVal before the re-render below, so at the end the bar disappears.
        if (prog == 101)
        {
            await DownloadFinish(true);
        }

        //调用此方法可以让Blazor重新渲染页面
        await InvokeAsync(StateHasChanged);
    }


    /// <summary>
    /// Only a true status does anything; calling this with false leaves the progress state and
    /// alerts unchanged.
    /// </summary>
    private async Task DownloadFinish(bool status)
    {
        if (status)
        {
            ShowProgress = false;
            ProgressVal = 0;
            // alertColor changes here, but BuildRenderTree does not read it, so the success color
            // shows only through the snackbar's AlertTypes.Success.
            alertColor = "green";
            await ShowMsgInfo($"{T("DownloadSuccessAlert")}", AlertTypes.Success);
        }
    }

    /// <summary>
    /// Snackbar提示
    /// </summary>
    /// <param name="content">消息</param>
    /// <param name="type">类型</param>
    /// <returns></returns>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Every message on the page goes through this one call, with the same false flag and a
        // 5000 millisecond timeout; it returns the snackbar task so callers can await it.
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
}
