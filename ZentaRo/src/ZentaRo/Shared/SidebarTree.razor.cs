/*
 * Renders the connected spec's menu as a tree, navigates when a single node becomes active, and
 * lets its context menu add or delete child nodes. The connection flag and spec name come from
 * session storage. The menu is built by reflection using the same naming rule as the side panel.
 * The parent can supply a Conn callback.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Abstract;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Shared
{
    public partial class SidebarTree : ProComponentBase
    {
        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        AvaloniaFileService FileService { get; set; }
        [Inject]
        IPopupService PopupService { get; set; }
        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }
        [Parameter]
        public Action Conn { get; set; }
        List<VMMenu> treeData = new List<VMMenu>();
        /// <summary>
        /// Keys of the active nodes; "Menu_Info" is selected on first render.
        /// </summary>
        List<string> _active = new() { "Menu_Info" };
        List<string> initiallyOpen = new() { "public" };
        bool? IsConnected { get; set; }
        string ConnectedSpec { get; set; }
        protected override void OnInitialized()
        {
            base.OnInitialized();
        }
        private async Task CtxItemAddHandler(VMMenu item)
        {
            item.AddChild();
        }

        private async Task CtxItemDeleteHandler(VMMenu item)
        {
            // The item is passed to its own DeleteChild, so VMMenu decides how a node removes
            // itself.
            item.DeleteChild(item);
        }
        private void TreeActiveUpdate(List<VMMenu> data)
        {
            if (data != null)
            {
                // Navigation happens only for exactly one active node; an empty or multiple
                // selection leaves the page as is. For example, PageUrl "/info" and UrlParam "3"
                // give "/info/3".
                if (data.Count == 1)
                {
                    var menu = data[0];
                    string url = $"{menu.PageUrl}/{menu.UrlParam}";
                    NavMan.NavigateTo(url);
                }
            }
        }
        protected override async Task OnInitializedAsync()
        {
            IsConnected = await SessionStorageSer.GetItem<bool?>("IsConnected");
            await base.OnInitializedAsync();
            if (IsConnected == true)
            {
                // The task is not awaited, so initialization finishes before the tree is built;
                // InitTreeData triggers its own re-render.
                _ = InitTreeData();
            }
        }

        /// <summary>
        /// Unlike the initialization path, this does not check IsConnected, so calling it directly
        /// builds the tree whenever a spec is stored.
        /// </summary>
        public async Task InitTreeData()
        {
            ConnectedSpec = await SessionStorageSer.GetItem<string>("Spec");
            if (!string.IsNullOrEmpty(ConnectedSpec))
            {
                // Same naming rule as the side panel: the spec is both namespace and class prefix
                // in ZentaRo.Model.
                Type t = Type.GetType($"ZentaRo.Model.Spec.{ConnectedSpec}.{ConnectedSpec}_LeftMenu, ZentaRo.Model");
                if (t != null)
                {
                    IMenu menu = Activator.CreateInstance(t) as IMenu;
                    treeData = menu.GetLeftMenu();
                }
                // Re-renders whenever a spec is stored, even if no menu type was found for it.
                await InvokeAsync(StateHasChanged);
            }
        }
    }
}
