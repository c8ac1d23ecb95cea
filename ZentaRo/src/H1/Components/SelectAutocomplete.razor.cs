/*
 * Declares a Blazor component class, SelectAutoComplete, deriving from ProComponentBase and
 * holding only injected services; Blazor assigns each [Inject] property before the component's
 * lifecycle methods run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.H1.Components
{
    public partial class SelectAutoComplete : ProComponentBase
    {
        /// <summary>
        /// These properties are private, yet Blazor's [Inject] still sets them, and a parent
        /// component cannot supply them.
        /// </summary>
        [Inject] IJSRuntime JS { get; set; }
        [Inject] UtilService UtilSer { get; set; }
        [Inject] AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }
    }
}
