using AngleSharp.Dom;
using Bunit;
using CpsHelper.Comm;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Menu pages of the RDTP models (C3, HA1G, HA1UV, RB58, RB58F) as the user takes them: read
    /// the radio stand-in, open the page, change a value, Write, Read: the model's table holds the
    /// value and the page opened again shows it.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class RdtpModelPagesTests : AppTestContext
    {
        /// <summary>A settings page with selects (RB58F's: the RB58 page over RB58FCps' table).</summary>
        [Fact]
        public Task SettingsPage() => WriteAndRead<ZentaRo.Pages.RB58F.Settings>("RB58F",
            page => Pick(page, "SquelchLevel", 5),
            page => Assert.Equal(5, (RDTP_RRCP_ReadAndWrite.hashTable["RB58_SettingData"] as RB58_Settings)!.SquelchLevel),
            page => Assert.Equal("5", Picked(page, "SquelchLevel")));

        /// <summary>A settings page with inputs and switches (C3's).</summary>
        [Fact]
        public Task InputSettingsPage() => WriteAndRead<ZentaRo.Pages.C3.Setting>("C3",
            page =>
            {
                page.FindAll("input[type=number]")[0].Input("5");
                page.FindAll("input[type=checkbox]")[0].Change(true);
                Save(page);
            },
            page => Assert.Equal((5, true), ((RDTP_RRCP_ReadAndWrite.hashTable["C3_SettingsData"] as C3_Settings)!.SquelchLevel, (RDTP_RRCP_ReadAndWrite.hashTable["C3_SettingsData"] as C3_Settings)!.IsWx_Scan)),
            page => Assert.Equal("5", page.FindAll("input[type=number]")[0].GetAttribute("value")));

        /// <summary>The first scan of a model's scan list on RB58's scan page (HA1UV's, made when the list is empty).</summary>
        [Fact]
        public Task ScanPage() => WriteAndRead<ZentaRo.Pages.HA1UV.Scan>("HA1UV",
            page => Pick(page, "ScanMode", 1),
            page => Assert.Equal(1, (HA1UVCps.HA1UV_Table["HA1UV_ScanData"] as List<HA1UV_Scan>)![0].ScanMode),
            page => Assert.Equal("1", Picked(page, "ScanMode")));

        /// <summary>The first VFO scan of a model's list on RB58's VFO scan page (C3's, its fields named otherwise).</summary>
        [Fact]
        public Task VfoScanPage() => WriteAndRead<ZentaRo.Pages.C3.VFOScan>("C3",
            page =>
            {
                Pick(page, "ScanConditions", 1);
                page.FindAll("input[type=number]")[0].Input("410.5");
                Save(page);
            },
            page => Assert.Equal((1, 410.5m), ((RDTP_RRCP_ReadAndWrite.hashTable["C3_VFOScanData"] as List<C3_Scan>)![0].ScanStayConditions, (RDTP_RRCP_ReadAndWrite.hashTable["C3_VFOScanData"] as List<C3_Scan>)![0].StartFre)),
            page => Assert.Equal("1", Picked(page, "ScanConditions")));

        /// <summary>RB58F's channel sheet, over three channels written to the stand-in first.</summary>
        [Fact]
        public Task ChannelSheet() => WriteAndRead<ZentaRo.Pages.RB58F.Channel>("RB58F",
            page =>
            {
                Cell(page, 1, 2).MouseDown();
                page.Find("select.ds-select").Change("High");
                Cell(page, 1, 6).DoubleClick();
                page.Find("input.ds-editor").Input("88.5");
                page.Find("input.ds-editor").KeyDown("Enter");
            },
            page => Assert.Equal((1, "88.5"), ((RDTP_RRCP_ReadAndWrite.hashTable["RB58_ChannelData"] as List<RB58_Channel>)![1].ChannelPower, (RDTP_RRCP_ReadAndWrite.hashTable["RB58_ChannelData"] as List<RB58_Channel>)![1].ReciverValueIndexValue)),
            page => Assert.Equal("High", Cell(page, 1, 2).TextContent),
            prepare: () =>
            {
                var channels = (RDTP_RRCP_ReadAndWrite.hashTable["RB58_ChannelData"] as List<RB58_Channel>)!;
                for (int i = 0; i < 3; i++)
                    channels.Add(new RB58_Channel { ChannelSheetIndex = i, ChannelSheetName = "CH" + i, ReciverFre = 462.5625, LaunchFre = 462.5625, ReciverValueIndexValue = "0", LaunchValueIndexValue = "0", Scramble = 0xFF });
            });

        /// <summary>RB58F's channel sheet over a blank radio: two channels typed into its empty row.</summary>
        [Fact]
        public Task ChannelSheet_EmptyRowAddsChannels() => WriteAndRead<ZentaRo.Pages.RB58F.Channel>("RB58F",
            page =>
            {
                foreach (var (row, text) in new[] { (0, "446.5"), (1, "446.25") })
                {
                    Cell(page, row, 4).DoubleClick();
                    page.Find("input.ds-editor").Input(text);
                    page.Find("input.ds-editor").KeyDown("Enter");
                }
            },
            page => Assert.Equal(new[] { 446.5, 446.25 }, (RDTP_RRCP_ReadAndWrite.hashTable["RB58_ChannelData"] as List<RB58_Channel>)!.Select(c => c.ReciverFre)),
            page => Assert.Equal(3, page.FindAll("tbody tr").Count));

        /// <summary>HA1G's channel sheet over HA1UV's channels: a channel switched on and changed there is written.</summary>
        [Fact]
        public Task ChannelSheetOfAnotherModel() => WriteAndRead<ZentaRo.Pages.HA1UV.Channel>("HA1UV",
            SwitchOnHigh,
            page => Assert.Contains((HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as List<HA1UV_Channel>)!, c => c.ChannelSheetIndex == 3 && c.ChannelPower == 2),
            ShowsHigh);

        /// <summary>
        /// HA1G's own channel sheet: a channel switched on and changed comes back as the one channel
        /// added to the three VFO channels (the rows switched off are not written), and the sheet
        /// opens again over what was read.
        /// </summary>
        [Fact]
        public Task ChannelSheet_HA1G() => WriteAndRead<ZentaRo.Pages.HA1G.Channel>("HA1G",
            SwitchOnHigh,
            page => Assert.Equal(new int?[] { 0, 1, 2, 2 }, (HA1GCps.HA1G_Table["HA1G_ChannelData"] as List<HA1G_Channel>)!.Select(c => c.ChNum == 3 ? c.ChannelPower : c.ChNum)),
            ShowsHigh);

        /// <summary>HA1G's alarm sheet given an alarm type not in its list keeps the stored one, so it opens again.</summary>
        [Fact]
        public void EmerSheet_HA1G_OpensAgainAfterAnUnlistedAlarmType()
        {
            CpsService.InitFactoryDataByNewCps("HA1G");
            var page = Render<ZentaRo.Pages.HA1G.Emer>();
            page.WaitForAssertion(() => Cell(page, 0, 2));
            Cell(page, 0, 2).MouseDown();
            page.Find("select.ds-select").Change("Siren 2");
            Assert.Equal("AlarmType_Siren", Cell(Render<ZentaRo.Pages.HA1G.Emer>(), 0, 2).TextContent);
        }

        /// <summary>File ▸ New for HA1G loads the factory file, which Write takes to the radio: a Read gives its three VFO channels back.</summary>
        [Fact]
        public Task New_HA1G() => ShellJobsTests.OnRadio("HA1G", async link =>
        {
            CpsService.InitFactoryDataByNewCps("HA1G");
            await RadioFamiliesTests.Job(link, "HA1G", read: false);
            await RadioFamiliesTests.Job(link, "HA1G", read: true);
            Assert.Equal(new int?[] { 0, 1, 2 }, (HA1GCps.HA1G_Table["HA1G_ChannelData"] as List<HA1G_Channel>)!.Select(c => c.ChNum));
        });

        /// <summary>
        /// HA1G's channel sheet over no channels makes the VFO rows itself: they are written as the
        /// radio's VFO channels (numbered), not with a VFO-C added before the third.
        /// </summary>
        [Fact]
        public Task ChannelSheetOverNoChannels_HA1G() => ShellJobsTests.OnRadio("HA1G", async link =>
        {
            await RadioFamiliesTests.Job(link, "HA1G", read: true);
            HA1GCps.HA1G_Table["HA1G_ChannelData"] = new List<HA1G_Channel>();
            var page = Render<ZentaRo.Pages.HA1G.Channel>();
            page.WaitForAssertion(() => Cell(page, 3, 0));
            await RadioFamiliesTests.Job(link, "HA1G", read: false);
            await RadioFamiliesTests.Job(link, "HA1G", read: true);
            Assert.Equal(new int?[] { 0, 1, 2 }, (HA1GCps.HA1G_Table["HA1G_ChannelData"] as List<HA1G_Channel>)!.Select(c => c.ChNum));
        });

        /// <summary>
        /// Reads the stand-in (after <paramref name="prepare"/> changed the table, writes that and
        /// reads again), opens TPage, edits it, Write, Read, checks the table and the page opened
        /// again.
        /// </summary>
        private Task WriteAndRead<TPage>(string spec, Action<IRenderedComponent<TPage>> edit, Action<IRenderedComponent<TPage>> stored, Action<IRenderedComponent<TPage>> shown, Action? prepare = null) where TPage : IComponent => ShellJobsTests.OnRadio(spec, async link =>
        {
            await RadioFamiliesTests.Job(link, spec, read: true);
            if (prepare != null)
            {
                prepare();
                await RadioFamiliesTests.Job(link, spec, read: false);
                await RadioFamiliesTests.Job(link, spec, read: true);
            }
            var page = Render<TPage>();
            edit(page);
            await RadioFamiliesTests.Job(link, spec, read: false);
            await RadioFamiliesTests.Job(link, spec, read: true);
            stored(page);
            shown(Render<TPage>());
        });


        /// <summary>On a channel sheet, switches row 3 on and sets its power to High.</summary>
        private static void SwitchOnHigh<T>(IRenderedComponent<T> page) where T : IComponent
        {
            page.WaitForAssertion(() => Cell(page, 3, 0));
            Cell(page, 3, 0).QuerySelector("input")!.Change(true);
            Cell(page, 3, 3).MouseDown();
            page.Find("select.ds-select").Change("High");
        }

        private static void ShowsHigh<T>(IRenderedComponent<T> page) where T : IComponent =>
            page.WaitForAssertion(() => Assert.Equal("High", Cell(page, 3, 3).TextContent));

        private static IElement Select<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            page.FindAll("div.m-select").Single(d => d.QuerySelector("label")?.TextContent == label).QuerySelector("select")!;

        /// <summary>Picks the select's item at <paramref name="index"/> and saves the page.</summary>
        private static void Pick<T>(IRenderedComponent<T> page, string label, int index) where T : IComponent
        {
            Select(page, label).Change(index.ToString());
            Save(page);
        }

        private static string? Picked<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            Select(page, label).QuerySelector("option[selected]")?.GetAttribute("value");

        private static void Save<T>(IRenderedComponent<T> page) where T : IComponent =>
            page.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Save")?.Click();

        private static IElement Cell<T>(IRenderedComponent<T> page, int row, int col) where T : IComponent =>
            page.FindAll("tbody tr")[row].QuerySelectorAll("td")[col];
    }
}
