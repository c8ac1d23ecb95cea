using Bunit;
using CpsHelper.Comm;
using Microsoft.Extensions.DependencyInjection;
using Mxl.Blazor;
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

        [Fact]
        public Task ChannelPage_FrequencyAndToneComeBackAfterWriteAndRead() => OnRadio("NR30S", async (link) =>
        {
            var page = Render<ZentaRo.Pages.NR30S.Channel>();
            page.Find("#row-0").Click();
            page.FindAll("input")[0].Input("462.6125");
            // The receive tone list: OFF, then 001's tones from "67.0".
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
