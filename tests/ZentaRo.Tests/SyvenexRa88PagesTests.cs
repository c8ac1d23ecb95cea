using Bunit;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.Comm;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The Syvenex-family pages (SYVENEX/B5/PR33, SYVENEX5, RA88) as a user edits them: a value
    /// changed on the page reaches the radio stand-in on Write and shows again after a new Read.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class SyvenexRa88PagesTests : AppTestContext
    {
        [Fact]
        public async Task ChannelList_AnEditedFrequencyComesBackAfterWriteAndRead()
        {
            // PR33's factory settings hold its 16 channels; its menu's channel entry is SYVENEX's page.
            CpsService.InitFactoryDataByNewCps("PR33");
            await ShellJobsTests.OnRadio("PR33", async link =>
            {
                Render<ZentaRo.Pages.SYVENEX.Channel>().FindAll("tbody tr")[0].QuerySelector("input")!.Input("446.5");
                await RadioFamiliesTests.Job(link, "PR33", read: false);
                CpsService.InitFactoryDataByNewCps("PR33");
                await RadioFamiliesTests.Job(link, "PR33", read: true);
                var page = Render<ZentaRo.Pages.SYVENEX.Channel>();
                Assert.Equal("446.5", page.FindAll("tbody tr")[0].QuerySelector("input")!.GetAttribute("value"));
            });
        }

        [Fact]
        public async Task Settings_AChangedSettingComesBackAfterWriteAndRead()
        {
            await ShellJobsTests.OnRadio("SYVENEX5", async link =>
            {
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: true);
                var page = Render<ZentaRo.Pages.SYVENEX5.Settings>();
                Setting(page, "SquelchLevel").Input("7");
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: false);
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: true);
                Assert.Equal("7", Setting(Render<ZentaRo.Pages.SYVENEX5.Settings>(), "SquelchLevel").GetAttribute("value"));
            });
        }

        /// <summary>
        /// B5 (SYVENEXCps keeps its own settings for it): its VOX switch and a VOX threshold above
        /// SYVENEX's 3 come back.
        /// </summary>
        [Fact]
        public async Task B5Settings_VoxComesBackAfterWriteAndRead()
        {
            await ShellJobsTests.OnRadio("B5", async link =>
            {
                await RadioFamiliesTests.Job(link, "B5", read: true);
                var page = Render<ZentaRo.Pages.SYVENEX.Settings>();
                Setting(page, "IsVox").Change(true);
                Setting(page, "Threshold_Vox", "select").Change("9");
                await RadioFamiliesTests.Job(link, "B5", read: false);
                await RadioFamiliesTests.Job(link, "B5", read: true);
                page = Render<ZentaRo.Pages.SYVENEX.Settings>();
                Assert.True(Setting(page, "IsVox").HasAttribute("checked"));
                Assert.Equal("9", Setting(page, "Threshold_Vox", "select").QuerySelector("option[selected]")!.TextContent);
            });
        }

        /// <summary>
        /// B5 and PR33 keep a channel's fixed bandwidth in bit 6 of its first byte and tail
        /// elimination in bits 5-4; bit 7 is fixed power (which PR33 always shows as set).
        /// </summary>
        [Theory]
        [InlineData("B5", 0)]
        [InlineData("PR33", 1)]
        public async Task B5Channel_FixedBandwidthAndTailEliminationComeBackAfterWriteAndRead(string spec, int fixedPower)
        {
            await ShellJobsTests.OnRadio(spec, async link =>
            {
                await RadioFamiliesTests.Job(link, spec, read: true);
                // A blank radio holds no channels: one is put in the table as a Read leaves it.
                CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_ChannelData"] = new List<SYVENEX_Channel> { new() { Index = 1, FixedBandWidth = 1, TailElimination = 2 } };
                await RadioFamiliesTests.Job(link, spec, read: false);
                await RadioFamiliesTests.Job(link, spec, read: true);
                var channel = ((List<SYVENEX_Channel>)CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_ChannelData"]!)[0];
                Assert.Equal((1, 2, fixedPower), (channel.FixedBandWidth, channel.TailElimination, channel.FixedPower));
            });
        }

        /// <summary>
        /// RA88: a channel count typed on the scan page with no channel ticked is written as the
        /// list's length (0), as it is when channels are ticked.
        /// </summary>
        [Fact]
        public async Task RA88Scan_ACountTypedWithNoChannelTickedIsWrittenAsNone()
        {
            await ShellJobsTests.OnRadio("RA88", async link =>
            {
                await RadioFamiliesTests.Job(link, "RA88", read: true);
                Setting(Render<ZentaRo.Pages.RA88.Scan>(), "ChannelsNum").Input("3");
                await RadioFamiliesTests.Job(link, "RA88", read: false);
                await RadioFamiliesTests.Job(link, "RA88", read: true);
                Assert.Equal("0", Setting(Render<ZentaRo.Pages.RA88.Scan>(), "ChannelsNum").GetAttribute("value"));
            });
        }

        [Fact]
        public async Task Members_ChannelsTickedInTheDrawerComeBackAfterWriteAndRead()
        {
            await ShellJobsTests.OnRadio("SYVENEX5", async link =>
            {
                // A blank radio holds no channels or zones: two channels and a zone holding the
                // first are put in the table as a Read of a programmed radio leaves them.
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: true);
                RDTP_RRCP_ReadAndWrite.hashTable["SYVENEX5_ChannelData"] = new List<SYVENEX5_Channel> { new() { ChNum = 0 }, new() { ChNum = 1 } };
                RDTP_RRCP_ReadAndWrite.hashTable["SYVENEX5_ZoneData"] = new List<SYVENEX5_Zone> { new() { AreaSheetName = "Zone1", AreaChannelList = new() { 0 } } };
                var page = Render<ZentaRo.Pages.SYVENEX5.Zone>();
                page.Find("tbody button").Click();
                page.FindAll(".m-drawer input[type=checkbox]")[1].Change(true);
                page.FindAll(".m-drawer button").First(b => b.TextContent.Contains("Save")).Click();
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: false);
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: true);
                Assert.Contains("1,2", Render<ZentaRo.Pages.SYVENEX5.Zone>().Find("tbody tr").TextContent);
            });
        }

        [Fact]
        public async Task AddButton_EntriesAddedAfterNewComeBackAfterWriteAndRead()
        {
            CpsService.InitFactoryDataByNewCps("SYVENEX5");
            await ShellJobsTests.OnRadio("SYVENEX5", async link =>
            {
                // The factory file holds no channels or zones: two channels and a zone are added.
                var channels = Render<ZentaRo.Pages.SYVENEX5.Channel>();
                Add(channels);
                Add(channels);
                channels.FindAll("tbody tr")[0].QuerySelectorAll("input")[1].Input("446.5");
                channels.FindAll("tbody tr")[1].QuerySelectorAll("input")[1].Input("446.25");
                var zones = Render<ZentaRo.Pages.SYVENEX5.Zone>();
                Add(zones);
                zones.Find("tbody input").Input("North");
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: false);
                CpsService.InitFactoryDataByNewCps("SYVENEX5");
                await RadioFamiliesTests.Job(link, "SYVENEX5", read: true);
                Assert.Equal(new[] { "446.5", "446.25" }, Render<ZentaRo.Pages.SYVENEX5.Channel>().FindAll("tbody tr").Select(r => r.QuerySelectorAll("input")[1].GetAttribute("value")));
                Assert.Equal("North", Render<ZentaRo.Pages.SYVENEX5.Zone>().Find("tbody input").GetAttribute("value"));
            });
        }

        private static void Add<T>(IRenderedComponent<T> page) where T : IComponent =>
            page.FindAll("button").Single(b => b.TextContent.Trim() == "Add").Click();

        /// <summary>
        /// The input (or other field) in the column after the setting's label.
        /// </summary>
        private static AngleSharp.Dom.IElement Setting<T>(IRenderedComponent<T> page, string label, string field = "input") where T : IComponent =>
            page.FindAll(".col").SkipWhile(c => c.TextContent.Trim() != label).Skip(1).First().QuerySelector(field)!;
    }
}
