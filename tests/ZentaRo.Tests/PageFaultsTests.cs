using Bunit;
using CpsHelper.Comm;
using CpsHelper.Spec;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Components;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Toolbelt.Blazor.HotKeys2;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Shared;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Faults seen on pages, in the shell and in the UI stand-ins, each repeated as the user met it.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class PageFaultsTests : AppTestContext
    {
        /// <summary>
        /// Adds a host application lifetime with a no-op logger to this context's services, so that
        /// service can be resolved when the layout and app components render.
        /// </summary>
        public PageFaultsTests()
        {
            Services.AddSingleton<IHostApplicationLifetime>(new ApplicationLifetime(NullLogger<ApplicationLifetime>.Instance));
        }

        [Fact]
        public async Task RB58ChannelPage_ShowsABlankRadio()
        {
            // The stand-in's memory is all 0xFF: the read leaves no channel list.
            var (radio, link) = await ShellJobsTests.StartRadio("RB58");
            // The finally block kills the radio process and deletes its link file even when the
            // handshake or read assertion throws.
            try
            {
                // RunContinuationsAsynchronously keeps the test's await from resuming inline
                // inside the progress callback.
                var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
                // HandShake must succeed before Read can start. The password is the one GetPwd
                // gives for a read when nothing is stored, the same as in RadioFamiliesTests.Job.
                Assert.True(CpsService.HandShake(link, "RB58", PasswordUtil.GetPwd("", "", true)).Success);
                // Only a Success or Fail status completes the task, and intermediate progress
                // reports are ignored. TrySetResult lets a second final report pass without
                // throwing.
                await CpsService.Read(link, "RB58", (status, p, t) => { if (status is "Success" or "Fail") done.TrySetResult(status); return Task.CompletedTask; });
                // WaitAsync throws a TimeoutException if no final status arrives within 30
                // seconds.
                Assert.Equal("Success", await done.Task.WaitAsync(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
            // The page renders after the radio has been stopped, so it shows only what Read left
            // in the tables.
            var page = Render<ZentaRo.Pages.RB58.Channel>();
            page.WaitForAssertion(() => Assert.Contains("ChannelStatus", page.Markup));
        }

        [Fact]
        public void NR40ScanListPage_ShowsItsRows()
        {
            // With the scan list key removed, the page has no stored list, yet a first row must
            // still render.
            NR40Cps.NR40_Table.Remove("NR40_ScanList");
            var page = Render<ZentaRo.Pages.NR40.List.ScanList>();
            page.WaitForAssertion(() => Assert.NotNull(page.Find("tr#row-0")));
        }

        [Fact]
        public void RT68ChannelPage_TakesAToneTypedIntoTheList()
        {
            // Factory data gives the channel page its rows.
            CpsService.InitFactoryDataByNewCps("RT68");
            var page = Render<ZentaRo.Pages.RT68.Channel>();
            // The row is selected first, then the tone is typed. Focus leaving the field and a
            // click on the next row must carry the typed value into row 0.
            page.WaitForElement("tr#row-0").Click();
            var input = page.Find("tr#row-0 .selectdiv input");
            input.Input("88.6");
            input.FocusOut();
            page.Find("tr#row-1").Click();
            page.WaitForAssertion(() => Assert.Contains("88.6", page.Find("tr#row-0").TextContent));
        }

        [Fact]
        public void H1ZonePage_AddsAZoneWhenTheRadioHasNone()
        {
            // The test keeps a reference to this list so it can see the entry the page's Add puts
            // into the same object.
            var zones = new List<ZentaRo.Model.Spec.H1.List.H1_Zone>();
            H1Cps.H1_Table["H1_ZoneList"] = zones;
            var page = Render<ZentaRo.Pages.H1.Zone.Zone>();
            // The rows are rendered again once the zone channels are loaded after the first render.
            page.WaitForAssertion(() => Assert.DoesNotContain("loading.gif", page.Markup));
            // Add is clicked only after the loading image is gone. The first zone in an empty list
            // must get index 0.
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            Assert.Equal(0, Assert.Single(zones).ZoneSheetIndex);
        }

        [Fact]
        public void H1AnalogSystemPage_AnAddedRowGetsItsOwnChannelChoices()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            // With the alarm list removed, one Add must give two rows, so the page starts with a
            // row of its own.
            H1Cps.H1_Table.Remove("H1_AnaEmgSysList");
            // The two VFO entries, then one analog channel.
            H1Cps.H1_Table["H1_ChannelList"] = new List<ZentaRo.Model.Spec.H1.List.H1_Channel> { new() { ChType = 0 }, new() { ChType = 0 }, new() { ChType = 0, ChName = "CH1" } };
            var page = Render<ZentaRo.Pages.H1.Emergency.Alarm.AnalogSystem>();
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            // The analog channel column is each row's eighth choice list.
            var channels = page.FindAll("tbody tr").Select(tr => tr.QuerySelectorAll("select")[7].TextContent).ToList();
            Assert.Equal(new[] { "CH1", "CH1" }, channels);
        }

        [Fact]
        public async Task H1ChannelPage_ASecondSearchFindsContactsTheFirstLeftOut()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            var page = Render<ZentaRo.Pages.H1.Channel.Chanel>();
            // The full contact list is set on the component directly. Search is private, so
            // reflection reaches it, and InvokeAsync runs it on the renderer's dispatcher.
            page.Instance.TXContactNameList = new List<ZentaRo.Model.VM.ComBoboxType> { new() { Name = "Alice", Id = 1 }, new() { Name = "Bob", Id = 2 } };
            var search = typeof(ZentaRo.Pages.H1.Channel.Chanel).GetMethod("Search", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
            await page.InvokeAsync(() => search.Invoke(page.Instance, new object[] { "Bob" }));
            await page.InvokeAsync(() => search.Invoke(page.Instance, new object[] { "Ali" }));
            // After two searches the full list must still hold both entries and the filtered list
            // one match, so the second search must filter the full list, not the first result.
            Assert.Equal(2, page.Instance.TXContactNameList.Count);
            Assert.Equal("Alice", Assert.Single(page.Instance.TXContactNames).Name);
        }

        [Fact]
        public void C3EmerPage_EditsOfAnEmptyAlarmListReachTheTable()
        {
            // A select change on an empty alarm list must create an entry in the shared table
            // holding the chosen value.
            RDTP_RRCP_ReadAndWrite.hashTable["C3_EmerData"] = new List<C3_Emer>();
            var page = Render<ZentaRo.Pages.C3.Emer>();
            page.Find("select").Change("1");
            var stored = Assert.Single((List<C3_Emer>)RDTP_RRCP_ReadAndWrite.hashTable["C3_EmerData"]);
            Assert.Equal(1, stored.AlarmTransmittingChannelType);
        }

        [Fact]
        public void SyvenexAndRm15EmerPages_EditsOfAnEmptyAlarmListReachTheTable()
        {
            CpsService.InitFactoryDataByNewCps("PR33");
            SYVENEXCps.SYVENEX_Table["SYVENEX_EmerData"] = new List<SYVENEX_Emer>();
            var syvenex = Render<ZentaRo.Pages.SYVENEX.Emer>();
            syvenex.Find("select").Change("1");
            // The SYVENEX page stores its edit only after its button is clicked, while the RM15
            // page below stores it on the select change alone.
            syvenex.Find("button").Click();
            Assert.Equal(1, Assert.Single((List<SYVENEX_Emer>)SYVENEXCps.SYVENEX_Table["SYVENEX_EmerData"]).AlarmType);

            CpsService.InitFactoryDataByNewCps("RM15");
            RM15Cps.RM15_Table["RM15_EmerData"] = new List<RM15_Emer>();
            Render<ZentaRo.Pages.RM15.Emer>().Find("select").Change("1");
            Assert.Equal(1, Assert.Single((List<RM15_Emer>)RM15Cps.RM15_Table["RM15_EmerData"]).LocalAlarmTone);
        }

        [Fact]
        public async Task CtrlS_SavesAsTheFileMenuSays()
        {
            CpsService.InitFactoryDataByNewCps("RT97P");
            await Services.GetRequiredService<ISessionStorageService>().SetItem("Spec", "RT97P");
            // Files that already exist are noted first, so only the file this save creates is
            // counted and deleted.
            var before = Directory.GetFiles(Environment.CurrentDirectory, "RT97P_*.json");
            var layout = Render<MainLayout>();
            // The browser side calls back with the id the combination was registered under.
            var ctrlS = JSInterop.Invocations["stubsHotKeys.add"].Single(i => Equals(i.Arguments[2], 2) && Equals(i.Arguments[3], "KeyS"));
            await layout.InvokeAsync(() => Services.GetRequiredService<HotKeys>().OnHotKey((string)ctrlS.Arguments[1]!));
            var saved = Directory.GetFiles(Environment.CurrentDirectory, "RT97P_*.json").Except(before).ToList();
            saved.ForEach(File.Delete);
            Assert.NotEmpty(saved);
        }

        [Fact]
        public async Task ComPortDialog_ShowsTheCurrentPort()
        {
            const string port = "/tmp/zt_port_shown";
            // The serial library's extra-ports variable adds this path to the ports it reports. It
            // is cleared in the finally block so later tests don't see it.
            Environment.SetEnvironmentVariable(RJCP.IO.Ports.SerialPortStream.ExtraPortsVariable, port);
            try
            {
                var session = Services.GetRequiredService<ISessionStorageService>();
                // The session marks the connection open on this port, so the dialog must preselect
                // it.
                await session.SetItem("IsConnected", true);
                await session.SetItem("Spec", "RT97P");
                await session.SetItem("Com", port);
                var layout = Render<MainLayout>();
                // Opens the Operation menu, then its ComPort entry.
                layout.FindAll(".m-toolbar button").First(b => b.TextContent.Contains("Operation")).Click();
                layout.FindAll(".m-list-item").First(i => i.TextContent.Contains("ComPort")).Click();
                layout.WaitForAssertion(() => Assert.Equal(port, layout.Find(".m-dialog select option[selected]").TextContent));
            }
            finally
            {
                Environment.SetEnvironmentVariable(RJCP.IO.Ports.SerialPortStream.ExtraPortsVariable, null);
            }
        }

        [Fact]
        public void NR40SettingsPage_ShowsAPasswordRuleOnlyOnceTheUserTypes()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            var page = Render<ZentaRo.Pages.NR40.Common.SetRadio>();
            page.WaitForElement("input[type=checkbox]");
            // No validation message may show before the user types.
            Assert.Empty(page.FindAll(".m-messages"));
            // The write password's switch, then its field (the one after the alias).
            page.FindAll("input[type=checkbox]")[0].Change(true);
            page.FindAll(".m-text-field input")[1].Input("x");
            Assert.Equal("InputIsWrong", page.Find(".m-messages").TextContent);
        }

        [Fact]
        public void ToolbarMenu_ClosesOnAClickOutsideIt()
        {
            var layout = Render<MainLayout>();
            layout.FindAll(".m-toolbar button").First(b => b.TextContent.Contains("File")).Click();
            Assert.NotEmpty(layout.FindAll(".m-menu__content"));
            // The browser side calls the menu back on the next click outside it.
            var menu = (DotNetObjectReference<MxMenu>)JSInterop.Invocations["onNextOutsideClick"].Single().Arguments[1]!;
            layout.InvokeAsync(menu.Value.Close);
            Assert.Empty(layout.FindAll(".m-menu__content"));
        }

        [Fact]
        public void MenuEntryWithNoPage_KeepsTheMenus()
        {
            var app = Render<ZentaRo.Host.App>();
            // The route has no page behind it, so the app must show its not-found text and still
            // keep the toolbar.
            Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/HA2/PowerOnImage");
            app.WaitForAssertion(() => Assert.Contains("Not found.", app.Markup));
            Assert.Contains(app.FindAll(".m-toolbar button"), b => b.TextContent.Contains("File"));
        }
    }
}
