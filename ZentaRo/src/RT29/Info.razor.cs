/*
 * Sets up the RT29 info page: it takes an RT29_Para through the Model parameter and builds the
 * validation rules for a nullable decimal field. Each rule returns true when the value passes or a
 * localized message when it fails. If no model arrives, the page creates a default one during
 * initialization.
 */
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RT29
{
    [Microsoft.AspNetCore.Components.Route("/RT29/Info")]
    public partial class Info : ProComponentBase
    {
        [Microsoft.AspNetCore.Components.Inject] UtilService UtilSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] AvaloniaFileService FileService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Masa.Blazor.IPopupService PopupService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Mxl.Web.Services.IDispatchService<Model.VM.VMMsgData> DispatchService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ILocalStorageService LocalStorageSer { get; set; }
        [Microsoft.AspNetCore.Components.Parameter] public RT29_Para Model { get; set; }

        IEnumerable<Func<decimal?, BlazorComponent.StringBoolean>> rules { get; set; }

        protected override Task OnInitializedAsync()
        {
            // Each rule returns either true or a message from T. A null value fails both rules.
            // 99.5 passes the first rule and fails the second. 100 passes both.
            rules = new List<Func<decimal?, BlazorComponent.StringBoolean>> {
                value => value.HasValue ? true : @T("Required"),
                value =>
                { int min = 100; return value.HasValue && value >= min ? true : @T("Min3characters"); }

            };

            // If the parent passes no model, a fresh RT29_Para is created, so anything reading
            // Model after initialization finds an instance.
            if (Model == null)
            {
                Model = new Model.Spec.RT29_Para();
            }

            return base.OnInitializedAsync();
        }
    }
}
