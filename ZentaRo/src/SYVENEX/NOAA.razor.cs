/*
 * Backs a Blazor page that lists SYVENEX_NOAA records taken from the SYVENEX_NOAAData entry of the
 * shared SYVENEX_Table, filled in once during initialization.
 */
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Services;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Microsoft.AspNetCore.Components;
using BlazorComponent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaRo.Pages.SYVENEX
{
    [Route("/SYVENEX/NOAA")]
    public partial class NOAA : ProComponentBase
    {

        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// The page works on the same list instance held in the table, not on a copy.
        /// </summary>
        private List<SYVENEX_NOAA> List_Model { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // The pattern match fails for a null entry or for any other type, so the page then
            // falls back to an empty list and List_Model is never left null.
            if (SYVENEXCps.SYVENEX_Table["SYVENEX_NOAAData"] is List<SYVENEX_NOAA> table)
            {
                List_Model = table;
            }
            else
            {
                List_Model = new List<SYVENEX_NOAA>();
            }
            await base.OnInitializedAsync();
        }
    }
}
