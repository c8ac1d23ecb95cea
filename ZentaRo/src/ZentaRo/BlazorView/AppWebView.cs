/*
 * Serves the Blazor web view's static files from resources embedded in EmbededUtil.assembly under
 * Assets.wwwroot, rather than from disk.
 */
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.FileProviders;
using ZentaRo.Utils;

namespace ZentaRo.BlazorView
{
    public class AppWebView : BlazorWebView
    {
        public override IFileProvider CreateFileProvider(string contentRootDir)
        {
            return new EmbeddedFileProvider(EmbededUtil.assembly, "Assets.wwwroot");
        }
    }
}
