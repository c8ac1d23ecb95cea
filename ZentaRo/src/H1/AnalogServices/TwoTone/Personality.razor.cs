/*
 * Blazor page component that receives an optional integer from its route and gets UI, storage,
 * navigation and messaging services through dependency injection.
 */
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;

namespace ZentaRo.Pages.H1.AnalogServices.TwoTone
{
    /// <summary>
    /// Because of the int? constraint, both /H1/Personality and /H1/Personality/3 match, but a
    /// non-numeric segment does not.
    /// </summary>
    [Route("/H1/Personality/{Index:int?}")]
    public class Personality : ComponentBase
    {
        /// <summary>
        /// Null when the URL has no trailing segment; for /H1/Personality/3 it is 3.
        /// </summary>
        [Parameter] public int? Index { get; set; }

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    }
}
