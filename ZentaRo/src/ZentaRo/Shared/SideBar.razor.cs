/*
 * Builds the side panel's menu tree for the spec of the current connection and sends connection
 * requests through the dispatch service. Connection state comes from the session-storage keys
 * "IsConnected" and "Spec". Refresh reads both keys and replaces the tree with the spec's menu
 * from its reflected LeftMenu type, then re-renders. Refresh runs once at initialization and can
 * also be called from outside the component.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Abstract;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Collections.Generic;
using System.Dynamic;
using System.Text.Json;

namespace ZentaRo.Shared
{
    public partial class SideBar : ProComponentBase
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
        List<VMMenu> treeData = new List<VMMenu>();
        /// <summary>
        /// Node keys expanded on first render; only the "public" node starts open.
        /// </summary>
        List<string> initiallyOpen = new() { "public" };
        bool? IsConnected { get; set; }
        string ConnectedSpec { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // The tree is loaded from session storage before the base initialization runs.
            await Refresh();
            await base.OnInitializedAsync();
        }

        private void InitTreeData(string specname)
        {
            // The spec name is used both as namespace and class prefix, so "X" resolves to
            // ZentaRo.Model.Spec.X.X_LeftMenu in the ZentaRo.Model assembly; an unknown spec
            // leaves the tree empty.
            Type t = Type.GetType($"ZentaRo.Model.Spec.{specname}.{specname}_LeftMenu, ZentaRo.Model");
            if (t != null)
            {
                IMenu menu = Activator.CreateInstance(t) as IMenu;
                // The tree list is replaced as a whole, not merged, so nodes from a previous spec
                // do not survive.
                treeData = menu.GetLeftMenu();
            }
        }
        private async Task Conn(string com = null, string spec = null)
        {
            // Publishes a Conn message carrying the port and spec; both are null when called with
            // no arguments, and the receiver decides what to do with them.
            DispatchService.Dispatch(new DispatchEntry<VMMsgData>
            {
                Entry = new VMMsgData(MsgType.Conn)
                {
                    Com = com,
                    Spec = spec
                }
            });
        }
        /// <summary>
        /// Refresh re-reads state and rebuilds the tree when connected, so a spec first seen here
        /// shows its menu.
        /// </summary>
        public async Task Refresh()
        {
            IsConnected = await SessionStorageSer.GetItem<bool?>("IsConnected");
            ConnectedSpec = await SessionStorageSer.GetItem<string>("Spec");
            // When not connected or no spec is stored, the tree is left as it was rather than
            // cleared.
            if (IsConnected == true && !string.IsNullOrEmpty(ConnectedSpec))
            {
                InitTreeData(ConnectedSpec);
            }
            // InvokeAsync queues the re-render on the renderer's context, which matters when
            // Refresh is called from outside the component's lifecycle.
            await InvokeAsync(StateHasChanged);
        }
        private void TreeNodeClick(string url)
        {
            // The url is used unchanged, so it must already be a valid app-relative or absolute
            // address.
            NavMan.NavigateTo(url);
        }
    }
}
