using System.Diagnostics;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Microsoft.Extensions.Logging.Abstractions;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Pages.Firmware;
using ZentaRo.Services;
using ZentaRo.Shared;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The shell's jobs as a user starts them: the layout rendered with the program's services, a
    /// menu item clicked or the message its sender dispatches.
    /// </summary>
    public class ShellJobsTests : AppTestContext
    {
        /// <summary>
        /// This is the lifetime the Exit test reads; it is fresh for each test instance.
        /// </summary>
        private readonly ApplicationLifetime lifetime = new(NullLogger<ApplicationLifetime>.Instance);

        public ShellJobsTests()
        {
            Services.AddSingleton<IHostApplicationLifetime>(lifetime);
        }

        private ISessionStorageService Session => Services.GetRequiredService<ISessionStorageService>();
        private NavigationManager Nav => Services.GetRequiredService<NavigationManager>();

        // Senders are the toolbar's and pages' handlers, so the message leaves from the renderer.
        private Task Send(IRenderedComponent<MainLayout> layout, MsgType type) => layout.InvokeAsync(() => Services.GetRequiredService<IDispatchService<VMMsgData>>().Dispatch(new DispatchEntry<VMMsgData> { Entry = new VMMsgData(type) }));

        /// <summary>
        /// Opens the top menu, then clicks the item. First throws when either is missing, which
        /// fails the test.
        /// </summary>
        private static void Menu(IRenderedComponent<MainLayout> layout, string top, string item)
        {
            layout.FindAll(".m-toolbar button").First(b => b.TextContent.Contains(top)).Click();
            layout.FindAll(".m-list-item").First(i => i.TextContent.Contains(item)).Click();
        }

        /// <summary>
        /// The spec selects take an index into SpecList as their value. A missing id gives -1.
        /// </summary>
        private static int SpecIndex(string id) => SpecData.SpecList.FindIndex(s => s.Id == id);

        [Fact]
        public void Connect_FileMenuOpensTheConnectDialog()
        {
            var layout = Render<MainLayout>();
            Menu(layout, "File", "Connect");
            layout.WaitForAssertion(() => Assert.Contains("ConnDevice", layout.Find(".m-dialog").TextContent));
        }

        [Fact]
        public async Task Disconnect_ClearsTheConnectionAndGoesToTheStartPage()
        {
            await Session.SetItem("IsConnected", true);
            await Session.SetItem("Spec", "RT97P");
            var layout = Render<MainLayout>();
            // Leaving the start page makes the return to it observable.
            Nav.NavigateTo("/RT97P/Info");
            await Send(layout, MsgType.Disconnect);
            layout.WaitForAssertion(() => Assert.Equal(Nav.BaseUri, Nav.Uri));
            // Disconnect resets the connection flag and clears the spec.
            Assert.False(await Session.GetItem<bool?>("IsConnected"));
            Assert.Equal("", await Session.GetItem<string>("Spec"));
        }

        [Fact]
        public async Task New_PicksAModelOfflineAndLandsOnItsInfoPage()
        {
            var layout = Render<MainLayout>();
            await Send(layout, MsgType.NewCps);
            var dialog = layout.WaitForElement(".m-dialog");
            Assert.Contains("SelectSpecification", dialog.TextContent);
            // The option value is the model's index, not its id.
            dialog.QuerySelector("select")!.Change(SpecIndex("H1").ToString());
            layout.FindAll(".m-dialog button").First(b => b.TextContent.Contains("OK")).Click();
            layout.WaitForAssertion(() => Assert.EndsWith("/H1/RedioInfo", Nav.Uri));
            // A new file made offline is flagged as factory-new and bound to no port.
            Assert.True(await Session.GetItem<bool?>("IsFactoryNewCps"));
            Assert.Equal("", await Session.GetItem<string>("Com"));
        }

        [Fact]
        public async Task Save_WritesTheFileIntoTheWorkingFolder()
        {
            CpsService.InitFactoryDataByNewCps("RT97P");
            await Session.SetItem("IsConnected", true);
            await Session.SetItem("Spec", "RT97P");
            var before = Directory.GetFiles(Environment.CurrentDirectory, "RT97P_*.json");
            var layout = Render<MainLayout>();
            Menu(layout, "File", "Save");
            // The save may complete after the click, so the check retries.
            layout.WaitForAssertion(() => Assert.NotEmpty(Directory.GetFiles(Environment.CurrentDirectory, "RT97P_*.json").Except(before)));
            foreach (var file in Directory.GetFiles(Environment.CurrentDirectory, "RT97P_*.json").Except(before))
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task SaveAndOpen_AModelsDataComeBackFromTheFile()
        {
            // The unique name keeps parallel runs from sharing a file.
            var path = Path.Combine(Path.GetTempPath(), $"RT97P_{Guid.NewGuid():N}.json");
            CpsService.InitFactoryDataByNewCps("RT97P");
            Assert.True(CpsService.Save(path, "RT97P"));
            Assert.True(await CpsService.Open(path, "RT97P"));
            File.Delete(path);
        }

        [Fact]
        public void Exit_StopsTheProgram()
        {
            var layout = Render<MainLayout>();
            Menu(layout, "File", "Exit");
            // Exit requests stopping on the lifetime registered for this test.
            Assert.True(lifetime.ApplicationStopping.IsCancellationRequested);
        }

        [Fact]
        public void About_ShowsTheAboutBox()
        {
            var layout = Render<MainLayout>();
            layout.FindAll(".m-toolbar button").First(b => b.TextContent.Contains("About")).Click();
            layout.WaitForAssertion(() => Assert.Contains("ZentaRo 1.0", layout.Markup));
        }

        [Fact]
        public void Language_TheMenuSwitchesTheCulture()
        {
            var layout = Render<MainLayout>();
            var culture = Services.GetRequiredService<GlobalConfig>();
            // Every test starts from en-US.
            Assert.Equal("en-US", culture.Culture.Name);
            Menu(layout, "Language", "Deutsch");
            // The menu switches both the global culture and the component library's culture.
            Assert.Equal("de-DE", culture.Culture.Name);
            Assert.Equal("de-DE", Services.GetRequiredService<BlazorComponent.I18n.I18n>().Culture.Name);
        }

        [Fact]
        public void Firmware_H1PanelForNR40_CommonPanelForOthers()
        {
            var layout = Render<MainLayout>();
            Menu(layout, "Operation", "Firmware");
            // The second select is the model select.
            var specSelect = layout.WaitForElements(".m-dialog select")[1];
            specSelect.Change(SpecIndex("NR40").ToString());
            layout.WaitForAssertion(() => layout.FindComponent<H1Firmware>());
            layout.FindAll(".m-dialog select")[1].Change(SpecIndex("RA88").ToString());
            layout.WaitForAssertion(() => layout.FindComponent<CommonFirmware>());
            // Switching models replaces the H1 panel instead of adding a second panel.
            Assert.Empty(layout.FindComponents<H1Firmware>());
        }

        [Fact]
        public async Task ComPort_OpensThePortDialogAndKeepsThePort()
        {
            await Session.SetItem("IsConnected", true);
            await Session.SetItem("Com", "/dev/ttyUSB7");
            var layout = Render<MainLayout>();
            Menu(layout, "Operation", "ComPort");
            var dialog = layout.WaitForElement(".m-dialog");
            Assert.Contains("ComPort", dialog.TextContent);
            layout.FindAll(".m-dialog button").First(b => b.TextContent.Contains("OK")).Click();
            // OK keeps the port already held in the session.
            Assert.Equal("/dev/ttyUSB7", await Session.GetItem<string>("Com"));
        }

        [Fact]
        public async Task LeftMenuAndModelButton_NavigateToTheModelsPages()
        {
            await Session.SetItem("IsConnected", true);
            await Session.SetItem("Spec", "RT97P");
            var layout = Render<MainLayout>();
            // Every ancestor's text contains its children's text, so Last with an exact match
            // picks the innermost element.
            layout.WaitForElements(".m-treeview").Single().QuerySelectorAll("*").Last(e => e.TextContent.Trim() == "Menu_Channel").Click();
            layout.WaitForAssertion(() => Assert.EndsWith("/RT97P/Channel/", Nav.Uri));
            // The model button appears only once connected; the retry clicks it as soon as it
            // renders.
            await Send(layout, MsgType.Connected);
            layout.WaitForAssertion(() => layout.FindAll(".m-toolbar button").First(b => b.TextContent.Contains("RT97P")).Click());
            Assert.EndsWith("/RT97P/Info", Nav.Uri);
        }

        [Fact]
        public async Task ReadAndWrite_ReachTheRadioAndReportBack()
        {
            var (radio, link) = await StartRadio("RT97P");
            try
            {
                var reports = new List<string>();
                // Progress may be reported from another thread, hence the lock.
                Func<string, int, int, Task> progress = (status, p, t) => { lock (reports) reports.Add(status); return Task.CompletedTask; };

                Assert.True(CpsService.HandShake(link, "RT97P").Success);
                await CpsService.Read(link, "RT97P", progress);
                Assert.Contains("Success", reports);
                // Cleared so that Write's success is not read from Read's reports.
                reports.Clear();
                // Each transfer is preceded by its own handshake.
                Assert.True(CpsService.HandShake(link, "RT97P").Success);
                await CpsService.Write(link, "RT97P", progress);
                Assert.Contains("Success", reports);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// Starts the radio stand-in answering as the model on a new pty, and waits for the link to
        /// it. The caller kills the process and deletes the link; its log comes as ErrorDataReceived.
        /// </summary>
        internal static async Task<(Process Radio, string Link)> StartRadio(string model, string args = "")
        {
            var link = Path.Combine(Path.GetTempPath(), $"zt_radio_{Guid.NewGuid():N}");
            var stub = Path.Combine(AppContext.BaseDirectory, "RadioStub.dll");
            var radio = Process.Start(new ProcessStartInfo("dotnet", $"\"{stub}\" --model {model} --link {link} {args}") { RedirectStandardError = true, RedirectStandardOutput = true })!;
            // Its log is drained so that a full pipe never stalls it.
            radio.BeginErrorReadLine();
            radio.BeginOutputReadLine();
            // Polls up to 100 × 100 ms, which is 10 s. If the link never appears, the method
            // returns anyway and the handshake then fails.
            for (var i = 0; i < 100 && !File.Exists(link); i++) await Task.Delay(100);
            return (radio, link);
        }

        /// <summary>Runs <paramref name="steps"/> against the stand-in of a radio of zeros, then stops it.</summary>
        internal static async Task OnRadio(string spec, Func<string, Task> steps)
        {
            var (radio, link) = await StartRadio(spec, "--fill 00");
            try
            {
                await steps(link);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }
    }
}
