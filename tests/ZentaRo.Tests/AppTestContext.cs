using Bunit;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Ext;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Components rendered with the program's services. The language tables shipped in Assets:
    /// EmbededUtil hands each one out only once per process (the start and other tests take them
    /// too), so they are read here directly.
    /// </summary>
    public abstract class AppTestContext : BunitContext, IAsyncLifetime
    {
        protected AppTestContext()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddMasaBlazor(o => o.Locale = new BlazorComponent.Locale("en-US", "zh-CN"))
                .AddI18n(EmbededUtil.GetRes().Select(r => (r.Key, BlazorComponent.I18n.I18nReader.Read(new StreamReader(EmbededUtil.GetSpecifiedLocaleStream(r.Value)).ReadToEnd()))).ToArray());
            Services.AddAppServices();
            Services.AddHotKeys2();
        }

        // The hot keys service only disposes asynchronously.
        Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

        async Task IAsyncLifetime.DisposeAsync() => await base.DisposeAsync();
    }
}
