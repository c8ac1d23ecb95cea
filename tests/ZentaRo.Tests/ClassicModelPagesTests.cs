using Bunit;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The pages of the classic-protocol models, one of each kind: an edit made on the page is
    /// written to the radio stand-in and shows again on the page after a new Read.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class ClassicModelPagesTests : AppTestContext
    {
        /// <summary>
        /// RB626H: its Read loads the factory file after the radio's settings, which must not
        /// replace them.
        /// </summary>
        [Fact]
        public Task SettingPage_SquelchComesBackAfterWriteAndRead() => OnRadio("RB626H", async (link) =>
        {
            var page = Render<ZentaRo.Pages.RB26H.Setting>();
            // The first field is the password, the squelch level follows.
            page.FindAll("input")[1].Input("6");
            await RadioFamiliesTests.Job(link, "RB626H", read: false);
            await RadioFamiliesTests.Job(link, "RB626H", read: true);
            page = Render<ZentaRo.Pages.RB26H.Setting>();
            Assert.Equal("6", page.FindAll("input")[1].GetAttribute("value"));
            // No password: the write pads its place with 0xFF, which reads back as none.
            Assert.Equal("", page.FindAll("input")[0].GetAttribute("value") ?? "");
        });

        /// <summary>
        /// RB26H and RB626H: a password of seven digits keeps to its two three-byte fields (13 and
        /// 29); the seventh ran on into the third channel's receive frequency.
        /// </summary>
        [Theory]
        [InlineData("RB26H")]
        [InlineData("RB626H")]
        public Task SettingPage_ALongPasswordLeavesTheThirdChannel(string spec) => OnRadio(spec, async (link) =>
        {
            var frequency = Channels()[2].ReciverFre;
            Render<ZentaRo.Pages.RB26H.Setting>().FindAll("input")[0].Input("1234567");
            await RadioFamiliesTests.Job(link, spec, read: false);
            await RadioFamiliesTests.Job(link, spec, read: true);
            Assert.Equal(frequency, Channels()[2].ReciverFre);
            Assert.Equal("123456", Render<ZentaRo.Pages.RB26H.Setting>().FindAll("input")[0].GetAttribute("value"));

            static List<ZentaRo.Model.Spec.RB26H_Channel> Channels() => (List<ZentaRo.Model.Spec.RB26H_Channel>)MivaVik_ReadAndWrite.hashTable["ChannelData"]!;
        });

        [Fact]
        public Task ChannelPage_FrequencyAndToneComeBackAfterWriteAndRead() => OnRadio("NR30S", async (link) =>
        {
            var page = Render<ZentaRo.Pages.NR30S.Channel>();
            page.Find("#row-0").Click();
            page.FindAll("input")[0].Input("462.6125");
            // The receive tone list: OFF, then ZentaRo.Model's tones from "67.0".
            page.FindAll("select")[0].Change("1");
            page.FindAll("input")[1].Input("462.6125");
            await RadioFamiliesTests.Job(link, "NR30S", read: false);
            await RadioFamiliesTests.Job(link, "NR30S", read: true);
            page = Render<ZentaRo.Pages.NR30S.Channel>();
            var row = page.Find("#row-0").TextContent;
            Assert.Contains("462.61250", row);
            Assert.Contains("67.0", row);
        });

        /// <summary>
        /// NR30S: a VHF frequency whose MHz × 100000 is not a whole double (136.0125) is written as
        /// its own digits.
        /// </summary>
        [Fact]
        public void NR30S_VhfFrequencyIsWrittenAsItsDigits()
        {
            var cps = new CpsHelper.Spec.NR30SCps();
            cps.InitFactoryDataByNewCps();
            MivaVik_ReadAndWrite.Allbytes = new byte[864 + 100];
            var ch = ((List<ZentaRo.Model.Spec.NR30S_Channel>)MivaVik_ReadAndWrite.hashTable["ChannelData"])[0];
            (ch.ReciverFre, ch.LaunchFre) = (136.0125, 136.0125);
            Assert.True(cps.GetAllInfo());
            cps.HandleReciverEvent();
            Assert.Equal("136.01250", ((List<ZentaRo.Model.Spec.NR30S_Channel>)MivaVik_ReadAndWrite.hashTable["ChannelData"])[0].ReciverFreStr);
        }

        /// <summary>
        /// RB48 (RB48Cps: a tone as one byte, busy lock and power one bit each) at its menu's routes:
        /// its 22 channels, and a tone, busy lock, power and setting edited there come back.
        /// </summary>
        [Fact]
        public Task RB48Pages_ChannelAndSettingComeBackAfterWriteAndRead() => OnRadio("RB48", async (link) =>
        {
            var row = await EditLine(link, "RB48", 22);
            Assert.Equal(["1", "0.00000", "5", "0.00000", "0", "0", "High", "0", "BeOn"], row);
        });

        /// <summary>
        /// RB48 Plus (RB48PlusCps, as RB48ACps: a tone as text, busy lock and power one bit each): its
        /// 30 channels, and a tone, busy lock, power and setting edited there come back.
        /// </summary>
        [Fact]
        public Task RB48PlusPages_ChannelAndSettingComeBackAfterWriteAndRead() => OnRadio("RB48Plus", async (link) =>
        {
            var row = await EditLine(link, "RB48Plus", 30);
            Assert.Equal(["1", "0.00000", "67.0", "0.00000", "OFF", "0", "High", "0", "BeOn"], row.Take(9));
        });

        /// <summary>
        /// On the model's channel page: row 1's receive tone (the value 5, or the list's first tone),
        /// power High and busy lock on; on its settings page the squelch 6. After Write and Read the
        /// page shows as many rows as the Cps keeps and gives row 1's cells.
        /// </summary>
        private async Task<string[]> EditLine(string link, string spec, int rows)
        {
            var nav = Services.GetRequiredService<NavigationManager>();
            nav.NavigateTo($"/{spec}/Channel");
            var page = Render<ZentaRo.Pages.RB48.Channel>();
            page.Find("#row-0").Click();
            if (spec == "RB48") page.FindAll("input")[1].Input("5");
            else page.FindAll("select")[0].Change("1");
            page.FindAll("select")[^1].Change("1");
            page.Find("input[type=checkbox]").Change(true);
            nav.NavigateTo($"/{spec}/Setting");
            Render<ZentaRo.Pages.RB48.Setting>().FindAll("input")[1].Input("6");
            await RadioFamiliesTests.Job(link, spec, read: false);
            await RadioFamiliesTests.Job(link, spec, read: true);
            Assert.Equal("6", Render<ZentaRo.Pages.RB48.Setting>().FindAll("input")[1].GetAttribute("value"));
            nav.NavigateTo($"/{spec}/Channel");
            page = Render<ZentaRo.Pages.RB48.Channel>();
            Assert.Equal(rows, page.FindAll("tbody tr").Count);
            return page.FindAll("#row-0 td").Select(td => td.TextContent.Trim()).ToArray();
        }

        /// <summary>
        /// New for NR630 (whose Cps keeps a band): the factory file's band list, read into the
        /// list the model starts with, offers each band once.
        /// </summary>
        [Fact]
        public void New_NR630InfoPageShowsMachineCodeAndEachBandOnce()
        {
            CpsService.InitFactoryDataByNewCps("NR630");
            var page = Render<ZentaRo.Pages.NR30S.Info>();
            Assert.Contains(page.FindAll("input"), i => i.GetAttribute("value") == "NR630");
            Assert.Equal(["136M-174M", "400M-470M", "400M-480M", "400M-520M", "350M-390M"],
                page.FindAll("select option").Select(o => o.TextContent).Where(t => t != ""));
        }

        /// <summary>
        /// Reads the stand-in for the model (zeroed memory), runs the page steps, stops it.
        /// </summary>
        private static Task OnRadio(string spec, Func<string, Task> steps) => ShellJobsTests.OnRadio(spec, async link =>
        {
            await RadioFamiliesTests.Job(link, spec, read: true);
            await steps(link);
        });
    }
}
