/*
 * Builds the application shell: a toolbar card, then a resizable splitter with a side pane and a
 * main pane holding the routed Body, followed by dialog components whose instances are captured
 * into fields so handlers can open them. The side pane shows SidebarTree when IsConnected is true
 * and SideBar otherwise. On initialization the connection flag is read back from session storage
 * and Notify is subscribed to the dispatch service. Notify then reacts to each message type by
 * opening dialogs, navigating, flipping the flag, resetting stored session keys and re-rendering.
 * The toolbar's language choice updates GlobalConfig.Culture, whose Name is cascaded to the shell
 * as "CultureName".
 */
using BlazorComponent;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Pages;
using ZentaRo.Services;
using Toolbelt.Blazor.HotKeys2;
using CultureInfo = System.Globalization.CultureInfo;

namespace ZentaRo.Shared;

public partial class MainLayout : LayoutComponentBase
{
}

/// <summary>
/// Main
/// </summary>
public partial class MainLayout
{
    #region 属性
    /// <summary>
    /// Null until storage is read. The render treats null like false, so SideBar shows in both
    /// cases.
    /// </summary>
    private bool? IsConnected { get; set; } = null;
    #endregion

    #region Ref
    /// <summary>
    /// These fields are filled by reference capture during rendering and stay null until the
    /// matching component has rendered at least once.
    /// </summary>
    private SideBar sidebar { get; set; } = null!;
    private SidebarTree sidebartree { get; set; } = null!;
    private AboutDlg aboutDlg { get; set; } = null!;
    private PassWordDlg passwordDlg { get; set; } = null!;
    private PortDlg portDlg { get; set; } = null!;
    private ConnectDevice connDevice { get; set; } = null!;
    private WriteDevice writeDevice { get; set; } = null!;
    private SelectSpec selectSpec { get; set; } = null!;
    private ToolBar toolbar { get; set; } = null!;
    private ShowMsg showMsg { get; set; } = null!;
    #endregion

    #region 布局
    /// <summary>
    /// The sequence numbers are fixed literals the renderer uses to diff; each must stay unique
    /// within this method and unchanged across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxApp>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(appBuilder =>
        {
            appBuilder.OpenComponent<CascadingValue<string>>(2);
            // Descendants read this with a cascading parameter named "CultureName". Only content
            // inside this CascadingValue receives it.
            appBuilder.AddComponentParameter(3, "Value", GlobalConfig.Culture.Name);
            appBuilder.AddComponentParameter(4, "Name", "CultureName");
            appBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(cascadeBuilder =>
            {
                cascadeBuilder.OpenComponent<MxCard>(6);
                cascadeBuilder.AddComponentParameter(7, "Color", "grey lighten-4");
                cascadeBuilder.AddComponentParameter(8, "Flat", true);
                cascadeBuilder.AddComponentParameter(9, "Tile", true);
                cascadeBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(toolCardBuilder =>
                {
                    toolCardBuilder.OpenComponent<ToolBar>(11);
                    // The callback is created with this layout as receiver, so after
                    // OnLanguageChanged runs the layout re-renders and the new culture name flows
                    // down the cascade.
                    toolCardBuilder.AddComponentParameter(12, "OnLanguageChanged", EventCallback.Factory.Create<CultureInfo>(this, OnLanguageChanged));
                    // These are plain delegates, not EventCallbacks, so calling them does not by
                    // itself re-render the layout.
                    toolCardBuilder.AddComponentParameter(13, "ShowAbout", (Action)ShowAbout);
                    toolCardBuilder.AddComponentParameter(14, "ShowPromptMsg", (Func<string, Task>)ShowPromptMsg);
                    toolCardBuilder.AddComponentParameter(15, "ShowPort", (Action)ShowPort);
                    // Notify uses this captured toolbar to refresh the spec display after connect
                    // or disconnect.
                    toolCardBuilder.AddComponentReferenceCapture(16, value => toolbar = (ToolBar)value);
                    toolCardBuilder.CloseComponent();
                }));
                cascadeBuilder.CloseComponent();
                cascadeBuilder.AddMarkupContent(17, "\r\n        ");
                cascadeBuilder.OpenComponent<MxCard>(18);
                cascadeBuilder.AddComponentParameter(19, "Class", "fill-height");
                cascadeBuilder.AddComponentParameter(20, "NoGutters", true);
                cascadeBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(bodyCardBuilder =>
                {
                    bodyCardBuilder.OpenComponent<MSplitter>(22);
                    bodyCardBuilder.AddComponentParameter(23, "BarSize", 5);
                    bodyCardBuilder.AddComponentParameter(24, "Style", "background:#fff");
                    bodyCardBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(splitterBuilder =>
                    {
                        splitterBuilder.OpenComponent<MSplitterPane>(26);
                        splitterBuilder.AddComponentParameter(27, "Min", 15d);
                        splitterBuilder.AddComponentParameter(28, "Max", 25d);
                        splitterBuilder.AddComponentParameter(29, "Size", 40d);
                        splitterBuilder.AddComponentParameter(30, "Style", "height:calc(100vh - 49px); overflow-y:auto; background:linear-gradient(to bottom left, #C5D8F0, #D5E0EF);");
                        splitterBuilder.AddComponentParameter(31, "Class", " scrollbar lighten-2 d-flex align-start justify-center");
                        splitterBuilder.AddAttribute(32, "ChildContent", (RenderFragment)(sideBuilder =>
                        {
                            // GetValueOrDefault maps null to false. For example, a fresh session
                            // with no stored flag shows SideBar.
                            if (IsConnected.GetValueOrDefault())
                            {
                                sideBuilder.OpenComponent<SidebarTree>(33);
                                sideBuilder.AddComponentReferenceCapture(34, value => sidebartree = (SidebarTree)value);
                                sideBuilder.CloseComponent();
                                // The early return keeps SidebarTree and SideBar from both
                                // rendering.
                                return;
                            }
                            sideBuilder.OpenComponent<SideBar>(35);
                            sideBuilder.AddComponentReferenceCapture(36, value => sidebar = (SideBar)value);
                            sideBuilder.CloseComponent();
                        }));
                        splitterBuilder.CloseComponent();
                        splitterBuilder.AddMarkupContent(37, "\r\n                    ");
                        splitterBuilder.OpenComponent<MSplitterPane>(38);
                        splitterBuilder.AddComponentParameter(39, "Class", " white lighten-2 d-flex align-start justify-center");
                        splitterBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(mainBuilder =>
                        {
                            mainBuilder.OpenComponent<MxContainer>(41);
                            mainBuilder.AddComponentParameter(42, "Fluid", true);
                            mainBuilder.AddComponentParameter(43, "Style", " height:calc(100vh - 49px); overflow-y:auto;");
                            mainBuilder.AddComponentParameter(44, "Class", "scrollbar");
                            mainBuilder.AddAttribute(45, "ChildContent", (RenderFragment)(containerBuilder =>
                            {
                                // Body is the page content the router supplies to this layout.
                                containerBuilder.AddContent(46, Body);
                            }));
                            mainBuilder.CloseComponent();
                        }));
                        splitterBuilder.CloseComponent();
                    }));
                    bodyCardBuilder.AddAttribute(47, "BarContent", (RenderFragment)(barBuilder =>
                    {
                        barBuilder.OpenComponent<MIcon>(48);
                        barBuilder.AddComponentParameter(49, "Style", "margin-right:-13px;");
                        barBuilder.AddComponentParameter(50, "Small", true);
                        barBuilder.AddAttribute(51, "ChildContent", (RenderFragment)(iconBuilder =>
                        {
                            iconBuilder.AddContent(52, "iconfont mx-more");
                        }));
                        barBuilder.CloseComponent();
                    }));
                    bodyCardBuilder.CloseComponent();
                }));
                cascadeBuilder.CloseComponent();
            }));
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(53, "\r\n    ");
            // The dialogs sit after the CascadingValue closes, inside MxApp, so they do not
            // receive the cascaded CultureName.
            appBuilder.OpenComponent<AboutDlg>(54);
            appBuilder.AddComponentReferenceCapture(55, value => aboutDlg = (AboutDlg)value);
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(56, "\r\n    ");
            appBuilder.OpenComponent<PortDlg>(57);
            appBuilder.AddComponentReferenceCapture(58, value => portDlg = (PortDlg)value);
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(59, "\r\n    ");
            appBuilder.OpenComponent<ConnectDevice>(60);
            appBuilder.AddComponentReferenceCapture(61, value => connDevice = (ConnectDevice)value);
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(62, "\r\n    ");
            appBuilder.OpenComponent<WriteDevice>(63);
            appBuilder.AddComponentReferenceCapture(64, value => writeDevice = (WriteDevice)value);
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(65, "\r\n    ");
            appBuilder.OpenComponent<SelectSpec>(66);
            appBuilder.AddComponentReferenceCapture(67, value => selectSpec = (SelectSpec)value);
            appBuilder.CloseComponent();
            appBuilder.AddMarkupContent(68, "\r\n    ");
            appBuilder.OpenComponent<ShowMsg>(69);
            appBuilder.AddComponentReferenceCapture(70, value => showMsg = (ShowMsg)value);
            appBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
    #endregion

    #region 事件处理
    /// <summary>
    /// Only the config is updated here; the re-render comes from the EventCallback's receiver.
    /// </summary>
    private void OnLanguageChanged(CultureInfo culture)
    {
        GlobalConfig.Culture = culture;
    }

    /// <summary>
    /// 显示关于窗口
    /// </summary>
    private void ShowAbout()
    {
        aboutDlg.ShowAbout();
    }

    /// <summary>
    /// 显示提示消息
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private async Task ShowPromptMsg(string str)
    {
        // Null or empty messages are dropped without showing the message component.
        if (!string.IsNullOrEmpty(str))
        {
            showMsg.ShowStrMsg(str);
        }
    }

    /// <summary>
    /// 显示密码窗口
    /// </summary>
    private void ShowPassWord()
    {
        passwordDlg.ShowPassWord();
    }


    /// <summary>
    /// 显示串口窗口
    /// </summary>
    private void ShowPort()
    {
        portDlg.ShowPort();
    }

    /// <summary>
    /// 显示连接机器窗口
    /// </summary>
    /// <returns></returns>
    private async Task ConnectDevice(string com, string spec)
    {
        // Waits for the connect dialog to return before the Connect case in Notify finishes.
        await connDevice.ShowDlg(com, spec);
    }

    /// <summary>
    /// 显示写入机器窗口
    /// </summary>
    /// <returns></returns>
    private async Task WriteDevice(string com, string spec)
    {
        await writeDevice.ShowDlg(com, spec);
    }

    /// <summary>
    /// 选择机器窗口
    /// </summary>
    private void SelectSpec(string spec)
    {
        selectSpec.ShowDlg(spec);
    }

    #endregion

    #region Inject
    [Inject]
    private GlobalConfig GlobalConfig { get; set; } = default!;
    [Inject]
    private UtilService UtilSer { get; set; } = default!;
    [Inject]
    private AvaloniaFileService FileService { get; set; } = default!;
    [Inject]
    private IPopupService PopupService { get; set; } = default!;
    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
    [Inject]
    private NavigationManager NavMan { get; set; } = default!;
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = default!;
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = default!;
    #endregion

    #region 生命周期
    /// <summary>
    /// Whatever nullable bool is stored under "IsConnected" decides which side pane the first
    /// render shows.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        //恢复设备连接状态
        IsConnected = await SessionStorageSer.GetItem<bool?>("IsConnected");
        // From here on, every dispatched VMMsgData entry goes through Notify.
        DispatchService.Subscribe(Notify);
        await base.OnInitializedAsync();
    }

    private async Task Notify(DispatchEntry<VMMsgData> arg)
    {
        // If arg or its Entry is null, the switch value is null and falls to default, so the later
        // cases can safely dereference arg!.Entry.
        switch (arg?.Entry?.MsgType)
        {
            case MsgType.Send:
                var msg = arg?.Entry;
                if (msg is not null)
                {
                    var data = msg.Data;
                }
                break;
            case MsgType.Trans:
                var returnUrl = new Uri(NavMan.Uri).AbsolutePath;
                await SessionStorageSer.SetItem("ReturnUrl", returnUrl);
                // A client-side navigation that adds a history entry rather than replacing the
                // current one.
                NavMan.NavigateTo("/Trans", false, false);
                break;
            case MsgType.Connect:
                await ConnectDevice(arg!.Entry.Com, arg!.Entry.Spec);
                break;
            case MsgType.Write:
                await WriteDevice(arg!.Entry.Com, arg!.Entry.Spec);
                break;
            case MsgType.Disconnect:
                // The flag is cleared before the re-render so the side pane switches back to
                // SideBar.
                IsConnected = false;
                await Disconnect();
                // A null toolbar is turned into a completed task so the await cannot fail.
                await (toolbar?.RefreshSpec() ?? Task.CompletedTask);
                // InvokeAsync runs StateHasChanged on the renderer's context, since a dispatch may
                // arrive from outside it.
                await InvokeAsync(StateHasChanged);
                NavMan.NavigateTo("/", false, false);
                break;
            case MsgType.PowerOn:
                // PowerOn opens the spec selection dialog with the reported spec, re-renders, and
                // returns to the root page.
                SelectSpec(arg!.Entry.Spec);
                await InvokeAsync(StateHasChanged);
                NavMan.NavigateTo("/", false, false);
                break;
            case MsgType.Connected:
                // Here the flag is set only in memory; this handler does not write "IsConnected"
                // to session storage.
                IsConnected = true;
                await (toolbar?.RefreshSpec() ?? Task.CompletedTask);
                // The tree is initialized only if it was already captured. When coming from a
                // disconnected state the field can still be null, and the tree first appears after
                // the StateHasChanged below.
                if (sidebartree is not null)
                {
                    await (sidebartree?.InitTreeData() ?? Task.CompletedTask);
                }

                await InvokeAsync(StateHasChanged);
                break;
            default:
                break;
        }
        await Task.CompletedTask;
    }

    private async Task Disconnect()
    {
        // Resets the session connection keys to false or empty strings. Because "IsConnected"
        // becomes false, a later initialization renders SideBar again.
        await SessionStorageSer.SetItem("IsConnected", false);
        await SessionStorageSer.SetItem("Spec", "");
        await SessionStorageSer.SetItem("Com", "");
        await SessionStorageSer.SetItem("IsNeedPwd", false);
        await SessionStorageSer.SetItem("IsSupportNewCps", false);
        await SessionStorageSer.SetItem("IsFactoryNewCps", false);
    }
    #endregion
}
