using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Services;
using System.Threading.Tasks;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Mxl.Web.Global;

namespace ZentaRo.Shared
{
    [Route("/Trans")]
    public class TrasitionPage:ProComponentBase
    {
        [Parameter] public string oriPageUrl { get; set; }

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Placeholder shown until the redirect takes effect.
            builder.AddMarkupContent(0, "1\r\n");
        }

        protected override async Task OnInitializedAsync()
        {
            // The target comes only from the "ReturnUrl" session entry; when it is missing,
            // the base page is used.
            string url = await SessionStorageSer.GetItem<string>("ReturnUrl");
            if (string.IsNullOrEmpty(url)) url = NavMan.BaseUri;
            // replace: true drops /Trans from history, so going back skips this page.
            NavMan.NavigateTo(url, forceLoad: false, replace: true);
        }
    }
}
