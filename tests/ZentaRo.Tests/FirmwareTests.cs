using System.Diagnostics;
using System.Reflection;
using Bunit;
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
using ZentaRo.Services;
using ZentaRo.Shared;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The firmware panel of Operation ▸ Firmware for the models with a bootloader menu, against
    /// the radio stand-in started in its bootloader. The serial stream is static: these run alone
    /// with the other stand-in tests.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class FirmwareTests : AppTestContext
    {
        public FirmwareTests()
        {
            Services.AddSingleton<IHostApplicationLifetime>(new ApplicationLifetime(NullLogger<ApplicationLifetime>.Instance));
        }

        /// <summary>
        /// Next (handshake, download mode), the file, Download (the option "1" on the menu, then
        /// YModem): the stand-in's bootloader receives the file as it is.
        /// </summary>
        [Theory]
        [InlineData("HA1G")]
        [InlineData("HA1UV")]
        [InlineData("RA88")]
        [InlineData("RB58")]
        public async Task CommonFirmware_SendsTheFileToTheBootloader(string spec)
        {
            var link = Path.Combine(Path.GetTempPath(), $"zt_fw_{Guid.NewGuid():N}");
            var dump = link + ".dump";
            var fw = link + ".bin";
            File.WriteAllBytes(fw, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7 + i / 256)).ToArray());
            var stub = Path.Combine(AppContext.BaseDirectory, "RadioStub.dll");
            using var radio = Process.Start(new ProcessStartInfo("dotnet", $"\"{stub}\" --model {spec} --link {link} --boot --fw-dump {dump}") { RedirectStandardError = true, RedirectStandardOutput = true })!;
            try
            {
                for (var i = 0; i < 100 && !File.Exists(link); i++) await Task.Delay(100);
                var session = Services.GetRequiredService<ISessionStorageService>();
                await session.SetItem("Com", link);
                await session.SetItem("Spec", spec);
                var panel = Render<CommonFirmware>();

                await panel.FindAll("button").First(b => b.TextContent.Contains("NextStep")).ClickAsync(new());
                // A user takes a while to pick the file; the handshake has ended by then.
                await Task.Delay(3500);
                typeof(Pages.HA1G.Firmware).GetProperty("FilePath", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(panel.Instance, fw);
                await panel.WaitForElements("button").First(b => b.TextContent.Trim() == "Download").ClickAsync(new());

                panel.WaitForAssertion(() => Assert.Contains("DownloadSuccessAlert", panel.Markup), TimeSpan.FromSeconds(30));
                Assert.Equal(File.ReadAllBytes(fw), File.ReadAllBytes(dump));
            }
            finally
            {
                radio.Kill();
                foreach (var f in new[] { link, dump, fw }) File.Delete(f);
            }
        }

        /// <summary>
        /// Next (handshake, download mode), then Next again with no file sent: the restart step of
        /// the common panel (HA1G) and of the HA1UV, RA88 and RB58 pages shows the failure text,
        /// not that the update succeeded.
        /// </summary>
        [Theory]
        [InlineData("HA1G", typeof(CommonFirmware), "Firmware update failed")]
        [InlineData("HA1UV", typeof(Pages.HA1UV.Firmware), "Firmware download failed")]
        [InlineData("RA88", typeof(Pages.RA88.Firmware), "Firmware download failed")]
        [InlineData("RB58", typeof(Pages.RB58.Firmware), "Firmware update failed")]
        public async Task FirmwarePage_NextWithoutADownloadShowsNoSuccess(string spec, Type pageType, string failure)
        {
            var (radio, link) = await ShellJobsTests.StartRadio(spec, "--boot");
            try
            {
                var session = Services.GetRequiredService<ISessionStorageService>();
                await session.SetItem("Com", link);
                await session.SetItem("Spec", spec);
                var page = Render(b => { b.OpenComponent(0, pageType); b.CloseComponent(); });

                await page.FindAll("button").First(b => b.TextContent.Contains("NextStep")).ClickAsync(new());
                await Task.Delay(3500);
                await page.FindAll("button").Last(b => b.TextContent.Contains("NextStep")).ClickAsync(new());

                page.WaitForAssertion(() => Assert.Contains(failure, page.Markup), TimeSpan.FromSeconds(10));
                Assert.DoesNotContain("SuccessAlert", page.Markup);
                await page.FindAll("button").First(b => b.TextContent.Trim() == "Finish").ClickAsync(new());
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// The H1/NR40 flash download on a port that won't open (the radio gone after the
        /// handshake) reports the failure, so the page does not wait for ever.
        /// </summary>
        [Fact]
        public async Task H1Firmware_PortThatWontOpenIsReportedAsFailure()
        {
            var reports = new List<int>();
            CpsService.DownFirmware(Path.Combine(Path.GetTempPath(), $"zt_gone_{Guid.NewGuid():N}"), "fw.bin", p => { lock (reports) reports.Add(p); return Task.CompletedTask; });
            await Task.Delay(1000);
            Assert.Equal(-1, Assert.Single(reports));
        }

        /// <summary>
        /// H1's firmware page, radio in flash mode: the transfer stops (the firmware key is a
        /// placeholder, the file can't be decrypted), and the page hides its bar and says so.
        /// </summary>
        [Fact]
        public async Task H1FirmwarePage_ReportsAStoppedTransfer()
        {
            var (radio, link) = await ShellJobsTests.StartRadio("H1", "--boot");
            var fw = link + ".bin";
            File.WriteAllBytes(fw, new byte[64]);
            try
            {
                var session = Services.GetRequiredService<ISessionStorageService>();
                await session.SetItem("Com", link);
                await session.SetItem("Spec", "H1");
                var page = Render<Pages.H1.Tool.Firmware>();
                typeof(Pages.H1.Tool.Firmware).GetProperty("FilePath", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(page.Instance, fw);
                await page.FindAll("button").First(b => b.TextContent.Trim() == "Download").ClickAsync(new());
                var popups = Services.GetRequiredService<IPopupService>();
                page.WaitForAssertion(() => Assert.Equal("FirmwareStartLinkError", Assert.Single(popups.Snackbars).Content), TimeSpan.FromSeconds(30));
                Assert.False((bool)typeof(Pages.H1.Tool.Firmware).GetProperty("ShowProgress", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(page.Instance)!);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                foreach (var f in new[] { link, fw }) File.Delete(f);
            }
        }
    }
}
