using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Mxl.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Xunit;
using ZentaRo.Ext;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Tests
{
    public class ShellServicesTests
    {
        // The tables are read once per process (EmbededUtil caches them), so one provider serves
        // every test; each test takes its own scope, as a browser tab does.
        private static readonly Lazy<ServiceProvider> App = new(() => new ServiceCollection().AddAppServices().BuildServiceProvider());

        [Fact]
        public async Task Dispatch_ReachesTheSubscriberOfTheSameTab()
        {
            using var tab = App.Value.CreateScope();
            var bus = tab.ServiceProvider.GetRequiredService<IDispatchService<VMMsgData>>();
            var got = new TaskCompletionSource<VMMsgData>();
            bus.Subscribe(e =>
            {
                got.TrySetResult(e.Entry);
                return Task.CompletedTask;
            });

            bus.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.Connect) { Com = "/dev/pts/3", Spec = "RA88" } });

            var entry = await got.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(MsgType.Connect, entry.MsgType);
            Assert.Equal("/dev/pts/3", entry.Com);
            Assert.Equal("RA88", entry.Spec);
        }

        [Fact]
        public async Task Dispatch_SubscriberThatThrowsDoesNotStopTheOthers()
        {
            using var tab = App.Value.CreateScope();
            var bus = tab.ServiceProvider.GetRequiredService<IDispatchService<VMMsgData>>();
            var got = new TaskCompletionSource<MsgType>();
            bus.Subscribe(e => throw new InvalidOperationException("broken page"));
            bus.Subscribe(e =>
            {
                got.TrySetResult(e.Entry.MsgType);
                return Task.CompletedTask;
            });

            bus.Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(MsgType.Disconnect) });

            Assert.Equal(MsgType.Disconnect, await got.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public async Task SessionStorage_CarriesStateBetweenPagesOfOneTabOnly()
        {
            using var tab = App.Value.CreateScope();
            using var otherTab = App.Value.CreateScope();
            // ConnectDevice stores, MainLayout and ToolBar read back (each injects the service).
            var connectDevice = tab.ServiceProvider.GetRequiredService<ISessionStorageService>();
            var mainLayout = tab.ServiceProvider.GetRequiredService<ISessionStorageService>();
            await connectDevice.SetItem<bool>("IsConnected", true);
            await connectDevice.SetItem<string>("Spec", "RA88");

            Assert.True(await mainLayout.GetItem<bool?>("IsConnected"));
            Assert.Equal("RA88", await mainLayout.GetItem<string>("Spec"));
            Assert.Null(await mainLayout.GetItem<string>("ReturnUrl"));
            Assert.Null(await otherTab.ServiceProvider.GetRequiredService<ISessionStorageService>().GetItem<bool?>("IsConnected"));
        }

        [Fact]
        public async Task T_FollowsTheLanguageSwitch()
        {
            var services = new ServiceCollection();
            services.AddScoped<GlobalConfig>();
            services.AddMxlBlazor(opts => opts.Locale = new BlazorComponent.Locale("en-US", "zh-CN"))
                .AddI18n(("en-US", new Dictionary<string, string> { ["Read"] = "Read" }),
                         ("de-DE", new Dictionary<string, string> { ["Read"] = "Lesen" }));
            using var provider = services.BuildServiceProvider();
            using var tab = provider.CreateScope();
            await using var renderer = new HtmlRenderer(tab.ServiceProvider, NullLoggerFactory.Instance);

            var before = await renderer.Dispatcher.InvokeAsync(async () => (await renderer.RenderComponentAsync<ReadButton>()).ToHtmlString());
            tab.ServiceProvider.GetRequiredService<GlobalConfig>().Culture = new CultureInfo("de-DE");
            var after = await renderer.Dispatcher.InvokeAsync(async () => (await renderer.RenderComponentAsync<ReadButton>()).ToHtmlString());

            Assert.Equal("Read", before);
            Assert.Equal("Lesen", after);
        }

        private class ReadButton : ProComponentBase
        {
            protected override void BuildRenderTree(RenderTreeBuilder builder)
            {
                builder.AddContent(0, T("Read"));
            }
        }
    }
}
