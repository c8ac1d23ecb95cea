/*
 * Declares a routed page whose render method emits no frames, so the route shows a blank component
 * while still receiving the same injected services as the Scan page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.HA1
{
    [Route("/HA1/Settings")]
    public class Settings : ProComponentBase
    {
        /// <summary>
        /// With no frames added, nothing renders here, not even a wrapper element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }

        /// <summary>
        /// These properties are set by the component framework's injection before initialization.
        /// </summary>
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
    }
}
