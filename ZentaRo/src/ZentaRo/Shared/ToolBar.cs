/*
 * Renders the application's top toolbar, with File, Operation, Language and About menus and a
 * model button, together with a progress dialog and the password, port-selection and firmware
 * dialogs it opens. State passes between pages through session storage: the keys "Spec", "Com",
 * "IsConnected", "IsNeedPwd" and the two stored passwords are read here, and OpenFile writes some
 * of them. A read or write runs Read or Write, then ShowPrg, then Connect(bool), which handshakes
 * through CpsService on a pool thread and streams progress into ShowReadProgress or
 * ShowWriteProgress. Connecting, disconnecting, new data and the factory-new write are not done
 * here; they are sent as VMMsgData messages through the dispatch service.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Toolbelt.Blazor.HotKeys2;

namespace ZentaRo.Shared
{
    /// <summary>
    /// Toolbar component built in code through BuildRenderTree. It implements IDisposable so that
    /// Dispose can release the hotkey context created in OnInitializedAsync.
    /// </summary>
    public class ToolBar : Mxl.Web.Global.ProComponentBase, IDisposable
    {
        [Inject] private LangService LangService { get; set; }
        [Inject] private AppService AppService { get; set; }
        [Inject] private HotKeys HotKeys { get; set; }
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// When true, it disables Save, SaveAs, Read, Write and ComPort. OnAfterRenderAsync sets it
        /// from the stored "IsConnected" flag, and it is true unless that flag is stored as true.
        /// </summary>
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Port and model code. RefreshSpec loads both from session storage and SaveFile reloads
        /// Spec. The model button appears only while Spec is non-empty.
        /// </summary>
        private string Com { get; set; }
        private string Spec { get; set; }

        /// <summary>
        /// Bound two-way to the persistent progress dialog, so it is both the open flag and the
        /// value the dialog writes back.
        /// </summary>
        public bool progDlg { get; set; }
        /// <summary>
        /// Percentage from 0 to 100 shown in the progress bar. Only the "Progress" status of the
        /// progress callbacks raises it.
        /// </summary>
        private Double Progress { get; set; }
        private string ProgressTip { get; set; }
        /// <summary>
        /// Filled in OnInitializedAsync. That method completes synchronously, so the list is set
        /// before the first render iterates it in the Language menu.
        /// </summary>
        IList<VMLang> LangList { get; set; }

        /// <summary>
        /// Reference captured from the hidden file input during rendering, so it stays null until
        /// the first render.
        /// </summary>
        private MxFileInput<IBrowserFile> FileInput { get; set; }



        /// <summary>
        /// The component references below are set by reference capture during rendering, so they
        /// are null until then, which is why the methods that use them check for null.
        /// </summary>
        private PassWordDlg passwordDlg { get; set; }

        private SelectPort selectPort { get; set; }
        private FirmwareUpgrade firmwareUpgrade { get; set; }

        /// <summary>
        /// Receives the CultureInfo built from the chosen language code in SwitchLanguage.
        /// </summary>
        [Parameter]
        public EventCallback<CultureInfo> OnLanguageChanged { get; set; }

        /// <summary>
        /// Invoked by the About button's click handler.
        /// </summary>
        [Parameter]
        public Action ShowAbout { get; set; }


        [Parameter]
        public Action ShowPassWord { get; set; }

        [Parameter]
        public Action ShowPort { get; set; }



        /// <summary>
        /// Used only after a successful write for model "RM15", to show the text for key
        /// "RMWrited".
        /// </summary>
        [Parameter]
        public Func<string, Task> ShowPromptMsg { get; set; }

        /// <summary>
        /// Created in OnInitializedAsync and disposed in Dispose.
        /// </summary>
        private HotKeysContext HotKeysContext;

        /// <summary>
        /// Loaded from session storage after each render. It stays null while no "IsConnected"
        /// value has been stored, and the File menu treats null as not connected.
        /// </summary>
        private bool? IsConnected { get; set; }



        private string ProductImage { get; set; }


        /// <summary>
        /// The sequence numbers in each builder must stay fixed across renders so that Blazor's
        /// diff can match the frames. Under the toolbar come the progress dialog, a hidden file
        /// input and three dialogs whose references are captured for later calls.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxToolbar>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)1);
            builder.AddComponentParameter(2, "Style", "background:linear-gradient(to right, #C5D8F0, #DCEDF2);");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.AddContent(0, Menu(MenuButton("iconfont mx-file", " " + T("File")), false, list =>
                {
                    // Connected needs all three of a stored true flag, a port and a model. If any
                    // one is missing, the menu offers Connect instead of Disconnect.
                    bool connected = IsConnected == true && !string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(Spec);
                    if (!connected)
                    {
                        // The lambda calls the parameterless Connect overload. C# picks the
                        // overload that fills no optional parameter, so this opens the connection
                        // wizard and does not start a handshake.
                        list.AddContent(0, MenuItem(T("Connect"), EventCallback.Factory.Create<MouseEventArgs>(this, () => Connect())));
                    }
                    if (connected)
                    {
                        list.AddContent(1, MenuItem(T("Disconnect"), EventCallback.Factory.Create<MouseEventArgs>(this, Disconnect)));
                    }
                    list.AddContent(7, MenuItem(T("New"), EventCallback.Factory.Create<MouseEventArgs>(this, NewCps)));
                    // The shortcut text goes in as markup (see MenuItem), so the &nbsp; entities
                    // render as spaces. Ctrl+O and Ctrl+S are registered, in OnInitializedAsync.
                    list.AddContent(2, MenuItem(T("Open"), EventCallback.Factory.Create<MouseEventArgs>(this, OpenFile), shortcut: " &nbsp;&nbsp; Ctrl+O"));
                    list.AddContent(3, MenuItem(T("Save"), EventCallback.Factory.Create<MouseEventArgs>(this, SaveFile), IsDisabled, " &nbsp;&nbsp; Ctrl+S"));
                    list.AddContent(4, MenuItem(T("SaveAs"), EventCallback.Factory.Create<MouseEventArgs>(this, SaveFileAs), IsDisabled));
                    list.OpenComponent<MxDivider>(5);
                    list.CloseComponent();
                    list.AddContent(6, MenuItem(T("Exit"), EventCallback.Factory.Create<MouseEventArgs>(this, Exit)));
                }));

                // The Operation list is dense. Firmware is not tied to IsDisabled, so it is
                // available even without a connection.
                toolbar.AddContent(1, Menu(MenuButton("iconfont mx-operation", T("Operation")), true, list =>
                {
                    list.AddContent(0, MenuItem(T("Read"), EventCallback.Factory.Create<MouseEventArgs>(this, Read), IsDisabled));
                    list.AddContent(1, MenuItem(T("Write"), EventCallback.Factory.Create<MouseEventArgs>(this, Write), IsDisabled));
                    list.AddContent(2, MenuItem(T("ComPort"), EventCallback.Factory.Create<MouseEventArgs>(this, ChangeComPort), IsDisabled));
                    list.AddContent(3, MenuItem(T("Firmware"), EventCallback.Factory.Create<MouseEventArgs>(this, FirmwareUpgradeShow)));
                }));

                toolbar.AddContent(2, Menu(MenuButton("iconfont mx-language", T("Language")), true, list =>
                {
                    // The foreach variable is fresh on each pass, so each item's lambda captures
                    // its own language code.
                    foreach (var item in LangList)
                    {
                        list.AddContent(0, MenuItem(item.Name, EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchLanguage(item.Code))));
                    }
                }));

                // The About entry is a menu whose activator is a plain button with its own
                // OnClick. It gets no activator attributes and no list, so clicking it only calls
                // ShowAbout.
                toolbar.OpenComponent<MxMenu>(3);
                toolbar.AddComponentParameter(4, "OffsetY", true);
                toolbar.AddAttribute(5, "ActivatorContent", (RenderFragment<ActivatorProps>)(context => button =>
                {
                    button.OpenComponent<MxButton>(0);
                    button.AddComponentParameter(1, "Text", true);
                    button.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAbout));
                    button.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddContent(4, Icon("iconfont mx-info"));
                        content.AddContent(5, T("About"));
                    }));
                    button.CloseComponent();
                }));
                toolbar.CloseComponent();

                toolbar.OpenComponent<MSpacer>(6);
                toolbar.CloseComponent();

                // Shown only once a model is known. The button carries the model code as text and
                // opens that model's info page.
                if (!string.IsNullOrEmpty(Spec))
                {
                    toolbar.OpenComponent<MContainer>(7);
                    toolbar.AddAttribute(8, "ChildContent", (RenderFragment)(container =>
                    {
                        container.OpenComponent<MRow>(0);
                        container.AddComponentParameter(1, "Justify", (StringEnum<JustifyTypes>)JustifyTypes.End);
                        container.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxButton>(0);
                            row.AddComponentParameter(1, "Text", true);
                            row.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowProductInfo));
                            row.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                            {
                                content.AddContent(4, Icon("iconfont mx-talkie"));
                                content.AddContent(5, Spec);
                            }));
                            row.CloseComponent();
                        }));
                        container.CloseComponent();
                    }));
                    toolbar.CloseComponent();
                }
            }));
            builder.CloseComponent();

            // The progress dialog is persistent, so clicking outside does not close it. Only code
            // that sets progDlg to false closes it, on success, failure or an exception.
            builder.OpenComponent<MxDialog>(4);
            builder.AddComponentParameter(5, "Persistent", true);
            builder.AddComponentParameter(6, "Width", (StringNumber)300);
            builder.AddComponentParameter(7, "Value", progDlg);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<MxCard>(0);
                dialog.AddComponentParameter(1, "Color", "primary");
                dialog.AddComponentParameter(2, "Dark", true);
                dialog.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(0);
                    card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(0, ProgressTip);
                        text.OpenComponent<MxProgress>(1);
                        text.AddComponentParameter(2, "Color", "blue-grey");
                        text.AddComponentParameter(3, "Class", "mb-0");
                        text.AddComponentParameter(4, "Height", (StringNumber)20);
                        text.AddComponentParameter(5, "Style", " pointer-events: none;");
                        text.AddComponentParameter(6, "Value", Progress);
                        text.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                        // The bar's child content prints the value it receives with a percent
                        // sign, for example 31 shows as "31%".
                        text.AddAttribute(8, "ChildContent", (RenderFragment<double>)(value => strong =>
                        {
                            strong.OpenElement(0, "strong");
                            strong.AddContent(1, $"{value}%");
                            strong.CloseElement();
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // The file input sits inside a div that is never displayed. It accepts only "*.json"
            // and is reached only through the captured FileInput reference.
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "display:none");
            builder.OpenComponent<MxFileInput<IBrowserFile>>(12);
            builder.AddComponentParameter(13, "Accept", "*.json");
            builder.AddComponentParameter(14, "HideInput", true);
            builder.AddComponentParameter(15, "TruncateLength", (StringNumber)10);
            builder.AddComponentReferenceCapture(16, value => FileInput = (MxFileInput<IBrowserFile>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The password, port and firmware dialogs are rendered on every render, and their
            // instances are captured so that Connect, ChangeComPort and FirmwareUpgradeShow can
            // call them directly.
            builder.OpenComponent<PassWordDlg>(17);
            builder.AddComponentReferenceCapture(18, value => passwordDlg = (PassWordDlg)value);
            builder.CloseComponent();

            builder.OpenComponent<SelectPort>(19);
            builder.AddComponentReferenceCapture(20, value => selectPort = (SelectPort)value);
            builder.CloseComponent();

            builder.OpenComponent<FirmwareUpgrade>(21);
            builder.AddComponentReferenceCapture(22, value => firmwareUpgrade = (FirmwareUpgrade)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps an icon class string in an MxIcon. The string goes in as child text.
        /// </summary>
        private static RenderFragment Icon(string icon) => builder =>
        {
            builder.OpenComponent<MxIcon>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content => content.AddContent(2, icon)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Builds a menu activator, a text button with an icon and a title.
        /// </summary>
        private RenderFragment<ActivatorProps> MenuButton(string icon, string title) => context => builder =>
        {
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Text", true);
            // Spreads the attributes that the menu supplies through ActivatorProps onto the
            // button. These attributes are what make a click on the button open the menu.
            builder.AddMultipleAttributes(2, context.Attrs);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(4, Icon(icon));
                content.AddContent(5, title);
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Wraps an activator and a list of items in an MxMenu that opens below the activator. The
        /// dense flag only decides whether Dense is passed to the inner MxList.
        /// </summary>
        private RenderFragment Menu(RenderFragment<ActivatorProps> activator, bool dense, RenderFragment items) => builder =>
        {
            builder.OpenComponent<MxMenu>(0);
            builder.AddComponentParameter(1, "OffsetY", true);
            builder.AddAttribute(2, "ActivatorContent", activator);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(menu =>
            {
                menu.OpenComponent<MxList>(4);
                if (dense)
                {
                    menu.AddComponentParameter(5, "Dense", true);
                }
                menu.AddAttribute(6, "ChildContent", items);
                menu.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// One clickable list item. Leaving disabled as null omits the Disabled parameter entirely
        /// instead of passing false, and the shortcut text follows the title.
        /// </summary>
        private RenderFragment MenuItem(string title, EventCallback<MouseEventArgs> onClick, bool? disabled = null, string shortcut = null) => builder =>
        {
            builder.OpenComponent<MxListItem>(0);
            if (disabled.HasValue)
            {
                builder.AddComponentParameter(1, "Disabled", disabled.Value);
            }
            builder.AddComponentParameter(2, "Link", true);
            builder.AddComponentParameter(3, "OnClick", onClick);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MxListItemContent>(5);
                item.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MxListItemTitle>(7);
                    content.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(9, title);
                        // The shortcut is added as raw markup, not escaped text, which is why the
                        // callers can use &nbsp; entities in it.
                        if (shortcut != null)
                        {
                            text.AddMarkupContent(10, shortcut);
                        }
                    }));
                    content.CloseComponent();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        };


        protected override async Task OnInitializedAsync()
        {
            // Ctrl+O opens a file and Ctrl+S saves from anywhere the context is active. Dispose
            // releases the context so the keys stop working once the toolbar is gone.
            HotKeysContext = this.HotKeys.CreateContext()
                .Add(ModCode.Ctrl, Code.O, () => OpenFile())
                .Add(ModCode.Ctrl, Code.S, () => SaveFile());
            // The supported languages are read once, here, so the Language menu does not change
            // until the component is created again.
            LangList = this.LangService.GetSupportedLang();
            await Task.CompletedTask;
        }


        /// <summary>
        /// Runs after every render and refreshes IsConnected and IsDisabled from session storage.
        /// It does not request a render itself, so the new IsDisabled value shows in the next
        /// render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            bool isConnect;//连接状态，false未连接，true已经连接，连接状态用于控制除了连接按钮以外的按钮是否可用
            // A stored true gives IsDisabled false. A stored false gives true, and so does a
            // missing value.
            IsConnected = await SessionStorageSer.GetItem<bool?>("IsConnected");
            if (IsConnected != null)
            {
                if (bool.TryParse(IsConnected.Value.ToString(), out isConnect))
                {
                    IsDisabled = !isConnect;
                }
                else
                {
                    IsDisabled = true;
                }
            }
            else
            {
                IsDisabled = true;
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Opens the info page of the current model. "H1" has its own route, and any other model,
        /// for example "RM15", goes to "/RM15/Info".
        /// </summary>
        private async Task ShowProductInfo()
        {
            NavMan.NavigateTo(Spec == "H1" ? "/H1/RedioInfo" : $"/{Spec}/Info");
            await Task.CompletedTask;
        }

        /// <summary>
        /// Public, for other components to call once they have stored a new model or port. It
        /// reloads Spec and Com and then re-renders through InvokeAsync, so it may be called from
        /// off the renderer's context.
        /// </summary>
        public async Task RefreshSpec()
        {
            Spec = await SessionStorageSer.GetItem<string>("Spec");
            Com = await SessionStorageSer.GetItem<string>("Com");
            ProductImage = $"img/spec/{Spec}.png";
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Builds a CultureInfo from the language code, passes it to the parent, then dispatches
        /// RefreshMenu. new CultureInfo throws CultureNotFoundException for a code the runtime does
        /// not know, and nothing is dispatched in that case.
        /// </summary>
        private async Task SwitchLanguage(string name)
        {
            var globalizationInfo = new CultureInfo(name);
            await OnLanguageChanged.InvokeAsync(globalizationInfo);
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.RefreshMenu) });
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        private async Task OpenFile()
        {

            // The model is taken from the file name up to its first underscore. For example
            // "X1_backup.json" gives "X1". That matches the names SaveFile and SaveFileAs build,
            // which are the model, an underscore and a timestamp.
            string path = await FileService.SelectJsonFile();
            if (!string.IsNullOrEmpty(path))
            {
                string fileName = Path.GetFileNameWithoutExtension(path);
                // A cancelled dialog, a name without an underscore or one that starts with an
                // underscore (empty model) falls through to the ReadFail message at the end.
                if (!string.IsNullOrEmpty(fileName) && fileName.Contains("_"))
                {
                    var specname = fileName.Substring(0, fileName.IndexOf("_"));

                    if (!string.IsNullOrEmpty(specname))
                    {
                        // CpsService decides whether the file loads for that model. Only on
                        // success is any session state changed.
                        bool IsSuccess = await CpsService.Open(path, specname);
                        if (IsSuccess)
                        {
                            await ShowMsgInfo(T("ReadSuccessfully"), AlertTypes.Success);
                            // "IsNeedPwd" is copied from the matching entry of SpecData.SpecList.
                            // For a model not in that list the previous stored value is left as it
                            // was.
                            var spec = SpecData.SpecList.FirstOrDefault(l => l.Id.Equals(specname));
                            if (spec != null)
                            {
                                await SessionStorageSer.SetItem("IsNeedPwd", spec.IsNeedPwd);
                            }
                            await SessionStorageSer.SetItem("Spec", specname);
                            // Marking the session connected after opening a file makes the next
                            // OnAfterRenderAsync enable the menu items that depend on IsDisabled.
                            await SessionStorageSer.SetItem("IsConnected", true);
                            NavMan.NavigateTo(specname == "H1" ? "/H1/RedioInfo" : $"/{specname}/Info");//转向
                            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.None) });
                            await InvokeAsync(StateHasChanged);
                            // This early return is what keeps the ReadFail message below from
                            // showing after a success.
                            return;
                        }
                    }
                }
            }
            await ShowMsgInfo(T("ReadFail"), AlertTypes.Error);
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        private async Task SaveFile()
        {
            // Saves without a dialog, into the process's current directory. The name is the model,
            // an underscore and the time as yyyyMMdd_HHmmss, so OpenFile can later recover the
            // model from it. If no model is stored, nothing happens and no message appears.
            Spec = await SessionStorageSer.GetItem<string>("Spec");
            string selectedFile = Path.Combine(Environment.CurrentDirectory, $"{Spec}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.json");
            var specname = await SessionStorageSer.GetItem<string>("Spec");
            if (!string.IsNullOrEmpty(specname))
            {
                if (CpsService.Save(selectedFile, specname))
                {
                    await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                }
                else
                {
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                }
            }
        }
        /// <summary>
        /// 另存为文件
        /// </summary>
        private async Task SaveFileAs()
        {

            // The suggested name uses the Spec property, which holds whatever RefreshSpec or
            // SaveFile last loaded. The data is saved under the model read from session storage
            // below.
            string defaultName = Spec + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".json";
            string selectedFile = await FileService.SaveJsonFile(defaultName);

            // Nothing is saved and no message appears if the user cancels the dialog, which leaves
            // the path empty, or if no model is stored.
            var specname = await SessionStorageSer.GetItem<string>("Spec");
            if (!string.IsNullOrEmpty(specname) && !string.IsNullOrEmpty(selectedFile))
            {
                if (CpsService.Save(selectedFile, specname))
                {
                    await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                }
                else
                {
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                }
            }
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        private void Exit()
        {
            // Leaves the application through AppService.
            AppService.Exit();
            return;
        }


        /// <summary>
        /// If a port and a model are stored, it opens the progress dialog and reads. If not, it
        /// calls the parameterless Connect and opens the connection wizard instead.
        /// </summary>
        private async void Read()
        {

            var com = await SessionStorageSer.GetItem<string>("Com");
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool?>("IsNeedPwd");

            // Both stored passwords are set to empty before each read, so Connect(bool) starts
            // from empty password strings until the password dialog stores new ones.
            SessionStorageSer.SetItem("Pwd_FreqRead", "");
            SessionStorageSer.SetItem("Pwd_FreqWrite", "");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                ShowPrg();
            }
            else
            {
                Connect();
            }
        }

        /// <summary>
        /// With a port and a model stored, it writes through ShowPrg(false). Without them, it
        /// dispatches FactoryNewCps.
        /// </summary>
        private async void Write()
        {
            var com = await SessionStorageSer.GetItem<string>("Com");
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool?>("IsNeedPwd");
            var isFactoryNewCps = await SessionStorageSer.GetItem<bool?>("IsFactoryNewCps");
            SessionStorageSer.SetItem("Pwd_FreqRead", "");
            SessionStorageSer.SetItem("Pwd_FreqWrite", "");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                ShowPrg(false);
            }
            else if (isFactoryNewCps != null && isFactoryNewCps.Value)
            {
                DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.FactoryNewCps) });
            }
            else
            {
                DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.FactoryNewCps) });
            }
        }


        /// <summary>
        /// 连接设备
        /// </summary>
        private void Connect()
        {
            // Opens the connection wizard only by dispatching CpsWizard. No port is opened here.
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.CpsWizard) });
        }
        /// <summary>
        /// 断开设备
        /// </summary>
        private void Disconnect()
        {
            // Sends Disconnect through the dispatch service, and no state in this component
            // changes.
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.Disconnect) });
        }


        /// <summary>
        /// Starts new data for the stored model. The value sent can be null when no model is
        /// stored.
        /// </summary>
        private async Task NewCps()
        {
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.NewCps) { Spec = spec } });
        }

        /// <summary>
        /// 生成二进制文件，保存当前内存中CpsData数据转换后的bin文件
        /// </summary>
        private async Task GenerateBinFile()
        {
            // Writes a .bin file in one of two ways. If the model is listed and its
            // GenerateBinFileNeedSelTest flag is false, the data already in memory is converted.
            // Otherwise, which includes a model missing from SpecData.SpecList, a JSON file is
            // loaded first and then converted.
            var specname = await SessionStorageSer.GetItem<string>("Spec");
            if (SpecData.SpecList.Any(l => l.Id.Equals(specname)) && !SpecData.SpecList.Find(l => l.Id.Equals(specname)).GenerateBinFileNeedSelTest)
            {
                string defaultName = Spec + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bin";
                string selectedFile = await FileService.SaveBinFile(defaultName);

                if (!string.IsNullOrEmpty(specname) && !string.IsNullOrEmpty(selectedFile))
                {
                    if (CpsService.GenerateBinFile(selectedFile, specname))
                    {
                        await ShowMsgInfo(T("CreateSuccessfully"), AlertTypes.Success);
                    }
                    else
                    {
                        await ShowMsgInfo(T("CreateFail"), AlertTypes.Error);
                    }
                }
            }
            else
            {
                string jsonpath = await FileService.SelectJsonFile();

                if (!string.IsNullOrEmpty(specname) && !string.IsNullOrEmpty(jsonpath))
                {
                    // The second path loads the chosen JSON into CpsService before the save
                    // dialog, so a bad file stops with ReadFail before any .bin name is asked for.
                    if (CpsService.ReadJsonFile(jsonpath, specname))
                    {
                        string defaultName = Spec + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bin";
                        string selectedFile = await FileService.SaveBinFile(defaultName);
                        if (!string.IsNullOrEmpty(specname) && !string.IsNullOrEmpty(selectedFile))
                        {
                            if (CpsService.GenerateBinFile(selectedFile, specname))
                            {
                                await ShowMsgInfo(T("CreateSuccessfully"), AlertTypes.Success);
                            }
                            else
                            {
                                await ShowMsgInfo(T("CreateFail"), AlertTypes.Error);
                            }
                        }
                    }
                    else
                    {
                        await ShowMsgInfo(T("ReadFail"), AlertTypes.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 更改对码器端口
        /// </summary>
        private async Task ChangeComPort()
        {
            // The dialog reference is null before the first render, so the call is skipped then.
            if (selectPort != null)
            {
                selectPort.ShowDlg();
            }
        }

        /// <summary>
        /// 打开固件升级界面
        /// </summary>
        private async Task FirmwareUpgradeShow()
        {
            // The call is skipped while the firmware dialog has not been captured yet.
            if (firmwareUpgrade != null)
            {
                firmwareUpgrade.ShowDlg();
            }
        }



        /// <summary>
        /// The context is null if the component is disposed before OnInitializedAsync has run,
        /// hence the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            HotKeysContext?.Dispose();
        }
        /// <summary>
        /// Resets the tip and bar and opens the dialog. It then moves the connection to a pool
        /// thread so that the serial work does not block the UI. The first InvokeAsync makes the
        /// dialog visible before the handshake starts.
        /// </summary>
        private void ShowPrg(bool IsRead = true)
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            progDlg = true;
            Task.Run(async () =>
            {
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
                await Connect(IsRead);
            });
        }


        /// <summary>
        /// Runs on a pool thread, so every UI change goes through InvokeAsync. Port and model are
        /// fresh locals from session storage; the Com and Spec properties stay unchanged.
        /// </summary>
        private async Task Connect(bool IsRead = true)
        {
            // With no port or model stored, it closes the dialog and shows ConnectFail without
            // trying any handshake.
            var com = await SessionStorageSer.GetItem<string>("Com");
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool?>("IsNeedPwd");
            if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
            {
                string Pwd_read = "";
                string Pwd_write = "";

                Pwd_read = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
                Pwd_write = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");


                // Picks the password from the stored read and write passwords according to the
                // direction, IsRead for read and otherwise write.
                var password = PasswordUtil.GetPwd(Pwd_read, Pwd_write, IsRead);
                try
                {
                    // The handshake runs synchronously on the pool thread. Any exception it or the
                    // read or write throws ends in the catch below, which closes the dialog and
                    // shows ConnectFail.
                    ReturnResult? handShakeStatus = CpsService.HandShake(com, spec, password);

                    //handshake成功
                    if (handShakeStatus != null && handShakeStatus.Success == true)
                    {
                        if (IsRead)
                        {
                            // The tip is set before Read is called so that the progress callbacks
                            // can later tell a read from a write by comparing ProgressTip with
                            // T("Writing").
                            ProgressTip = T("Reading");
                            await InvokeAsync(() =>
                            {
                                StateHasChanged();
                            });
                            // Read reports its status through ShowReadProgress. That callback, not
                            // this method, closes the dialog and navigates on success.
                            await CpsService.Read(com, spec, ShowReadProgress);

                        }
                        else
                        {
                            ProgressTip = T("Writing");
                            await InvokeAsync(() =>
                            {
                                StateHasChanged();
                            });
                            await CpsService.Write(com, spec, ShowWriteProgress);
                            // The RM15 prompt appears once Write has returned, after the write
                            // has ended.
                            if (spec == "RM15")
                            {
                                ShowPromptMsg?.Invoke(T("RMWrited"));
                            }
                        }
                    }
                    else
                    {

                        await InvokeAsync(() =>
                        {
                            progDlg = false;
                            StateHasChanged();
                        });
                        // The password path needs all of these: the model is flagged as needing a
                        // password, the handshake returned a result, and its message is exactly
                        // "Handle_IsErrorPwd". Any other failure shows ConnectFail.
                        if (isNeedPwd != null && isNeedPwd.Value == true && handShakeStatus != null && handShakeStatus.Success == false && handShakeStatus.Msg.Equals("Handle_IsErrorPwd"))
                        {
                            if (passwordDlg.Model != null)
                            {
                                passwordDlg.Model.Pwd_FreqRead = "";
                            }
                            // The dialog gets ShowPrg as its after-save action and the current
                            // direction, and any function callback it held is cleared, so saving a
                            // password can start the same read or write again.
                            passwordDlg.AfterOnSave = new Action<bool>(ShowPrg);
                            passwordDlg.IsRead = IsRead;
                            passwordDlg.AfterOnSaveFunc = null;
                            passwordDlg.ShowPassWord();
                            // The wrong-password message shows only if a password for this
                            // direction had been stored. After Read or Write has blanked them, the
                            // first failure opens only the dialog.
                            if ((!string.IsNullOrEmpty(Pwd_read) && IsRead) || (!IsRead && !string.IsNullOrEmpty(Pwd_write)))
                            {
                                await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                            }

                        }
                        else
                        {
                            await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                        }
                    }

                }
                catch (Exception ex)
                {
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                }
            }
            else
            {
                await InvokeAsync(() =>
                {
                    progDlg = false;
                    StateHasChanged();
                });
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
        }
        /// <summary>
        /// Handles progress reports during a read. "Success" closes the dialog, navigates and
        /// reports, "Fail" resets and reports, and "Progress" updates the bar. Any other status
        /// string is ignored.
        /// </summary>
        private async Task ShowReadProgress(string status, int p, int t)
        {

            switch (status)
            {
                case "Success":
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });

                    // The model is read again from session storage for the route, not taken from
                    // the Spec property.
                    var spec = await SessionStorageSer.GetItem<string>("Spec");
                    // For H1 (info page /H1/RedioInfo) a timestamp is appended as the query, so
                    // each successful read gives a different URL even when the Info page is
                    // already shown. The timestamp contains a space and colons, which
                    // EscapeDataString percent-encodes.
                    if (spec == "H1")
                    {
                        string content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        NavMan.NavigateTo("/H1/RedioInfo?" + Uri.EscapeDataString(content));
                    }
                    else
                    {
                        NavMan.NavigateTo("/" + spec + "/Info");
                    }
                    // On a read path the tip is "Reading", so this shows ReadSuccessfully. The
                    // Writing test makes the message follow the operation that set the tip.
                    if (ProgressTip == T("Writing"))
                    {
                        await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    }
                    else
                    {
                        await ShowMsgInfo(T("ReadSuccessfully"), AlertTypes.Success);
                    }
                    DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.None) });
                    break;
                // Progress is set to 0 before the dialog closes, so the next ShowPrg starts from
                // an empty bar either way.
                case "Fail":
                    Progress = 0;
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ReadFail"), AlertTypes.Error);
                    break;
                // Reports with p of 0 or below are skipped. The percentage is p out of t rounded
                // to a whole number, for example p 37 and t 120 give 30.83, which rounds to 31.
                case "Progress":
                    if (p > 0)
                    {
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100, 0));
                        await InvokeAsync(() =>
                        {
                            StateHasChanged();
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Same status handling as ShowReadProgress, except that "H1" goes to its info route
        /// without a timestamp query and a failure reports WriteFail.
        /// </summary>
        private async Task ShowWriteProgress(string status, int p, int t)
        {

            switch (status)
            {
                case "Success":
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });

                    var spec = await SessionStorageSer.GetItem<string>("Spec");
                    // With no timestamp, a write that ends on the page already shown navigates to
                    // the same URL, unlike the read path for H1.
                    NavMan.NavigateTo(spec == "H1" ? "/H1/RedioInfo" : "/" + spec + "/Info");
                    if (ProgressTip == T("Writing"))
                    {
                        await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    }
                    else
                    {
                        await ShowMsgInfo(T("ReadSuccessfully"), AlertTypes.Success);
                    }
                    DispatchService.Dispatch(new Mxl.Web.Services.DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.None) });
                    break;
                case "Fail":
                    Progress = 0;
                    await InvokeAsync(() =>
                    {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                    break;
                case "Progress":
                    if (p > 0)
                    {
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100, 0));
                        await InvokeAsync(() =>
                        {
                            StateHasChanged();
                        });
                    }
                    break;
            }
        }
        /// <summary>
        /// Queues a snackbar of the given alert type and returns the enqueue task. Most callers
        /// await it.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }



        /// <summary>
        /// 保存配置
        /// </summary>
        private bool SaveConfig()
        {
            // Queues a success snackbar and returns true. If ShowMsgInfo throws synchronously, it
            // logs the exception, queues a failure snackbar and returns false.
            try
            {
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        private async void HandshakeCallBack(string status)
        {
            if (status == "Handle_IsErrorPwd")
            {
            }
        }

    }
}
