using Microsoft.AspNetCore.Components.Web;
using Serilog;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using ZentaRo.Ext;

namespace ZentaRo.Host
{
    /// <summary>
    /// The start: hosts the app's Razor components with ASP.NET Core on 127.0.0.1 (interactive
    /// server rendering) in place of the Windows-only WebView; any browser shows them.
    /// Port: argument <c>--port N</c>, else the setting ZENTARO_PORT, else 5080.
    /// LogsUtil writes to ZentaRo.log beside the program.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Log.Logger = new LoggerConfiguration().WriteTo.File(Path.Combine(AppContext.BaseDirectory, "ZentaRo.log")).CreateLogger();
            var port = PortFrom(args) ?? Environment.GetEnvironmentVariable("ZENTARO_PORT") ?? "5080";
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ApplicationName = typeof(Program).Assembly.GetName().Name });
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            // The framework scripts are static web assets: from the build output they are found
            // through its manifest in any environment, not only Development.
            builder.WebHost.UseStaticWebAssets();
            builder.Services.AddServerSideBlazor(o => o.RootComponents.RegisterForJavaScript<App>("app"));
            builder.Services.AddAppServices();
            builder.Services.AddHotKeys2();

            var app = builder.Build();
            var files = new ZentaRo.BlazorView.AppWebView().CreateFileProvider(AppContext.BaseDirectory);
            app.UseDefaultFiles(new DefaultFilesOptions { FileProvider = files });
            app.UseStaticFiles(new StaticFileOptions { FileProvider = files });
            app.MapStaticAssets();
            app.MapBlazorHub();
            app.Run();
        }

        private static string PortFrom(string[] args)
        {
            var i = Array.IndexOf(args, "--port");
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }
    }
}
