// Stand-in for the Windows-only WebView control (WinForms BlazorWebView, WebView2): not served
// and can't run here. Only what AppWebView uses; the start serves the provider it makes.
using Microsoft.Extensions.FileProviders;

namespace Microsoft.AspNetCore.Components.WebView.WindowsForms
{
    public class BlazorWebView
    {
        public virtual IFileProvider CreateFileProvider(string contentRootDir)
        {
            return new PhysicalFileProvider(contentRootDir);
        }
    }
}
