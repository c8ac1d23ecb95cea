using AngleSharp.Dom;
using Bunit;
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
    /// The HA2 pages against the radio stand-in: a value changed on the page comes back after
    /// Write and a new Read (a settings-like page and a list page).
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class HA2PagesTests : AppTestContext
    {
        [Fact]
        public Task SettingsPage_ChangeComesBackAfterWriteAndRead() => RoundTrip<ZentaRo.Pages.HA2.Settings>(page =>
        {
            Field(page, "SquelchLevel").Input("7");
            page.Find("button").Click();
        }, page => Assert.Equal("7", Field(page, "SquelchLevel").GetAttribute("value")));

        [Fact]
        public Task ChannelPage_CellEditComesBackAfterWriteAndRead() => RoundTrip<ZentaRo.Pages.HA2.Channel>(page =>
        {
            Cell(page, "ChannelSheetName").DoubleClick();
            Cell(page, "ChannelSheetName").QuerySelector("input")!.Input("Hills");
            Cell(page, "ChannelSheetName").QuerySelector("input")!.KeyDown("Enter");
        }, page => Assert.Equal("Hills", Cell(page, "ChannelSheetName").TextContent));

        [Fact]
        public Task ListPages_EntriesAddedInTheEmptyRowComeBackAfterWriteAndRead() => RoundTrip<ZentaRo.Pages.HA2.Channel>(page =>
        {
            // A blank radio holds its three VFO channels only: two channels and a zone are added.
            Type(page, "ReciverFre", "446.5");
            Type(page, "ReciverFre", "446.25");
            Type(Render<ZentaRo.Pages.HA2.Zone>(), "AreaSheetName", "North");
        }, page =>
        {
            Assert.Equal(new[] { "446.5", "446.25" }, new[] { Cell(page, "ReciverFre", 3), Cell(page, "ReciverFre", 2) }.Select(c => c.TextContent));
            Assert.Equal("North", Cell(Render<ZentaRo.Pages.HA2.Zone>(), "AreaSheetName").TextContent);
        });

        /// <summary>Types the text into the empty row's cell under the field's heading.</summary>
        private static void Type<TPage>(IRenderedComponent<TPage> page, string name, string text) where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            Cell(page, name, 1).DoubleClick();
            page.Find("input.ds-editor").Input(text);
            page.Find("input.ds-editor").KeyDown("Enter");
        }

        /// <summary>The input in the column after the field's label.</summary>
        private static IElement Field(IRenderedComponent<ZentaRo.Pages.HA2.Settings> page, string name) =>
            page.FindAll(".col-md-3").First(c => c.TextContent.Trim() == name).NextElementSibling!.QuerySelector("input")!;

        /// <summary>
        /// The cell under the field's heading in the row fromEnd rows from the end: by default the
        /// last entry's, before the empty row. A blank radio lists its three VFO channels all at
        /// VFO slot 0, so the last of them is the one Write keeps there.
        /// </summary>
        private static IElement Cell<TPage>(IRenderedComponent<TPage> page, string name, int fromEnd = 2) where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            var col = page.FindAll("th.ds-col-heading").Select(h => h.TextContent).ToList().IndexOf(name);
            var rows = page.FindAll("tbody tr");
            return rows[rows.Count - fromEnd].QuerySelectorAll("td")[col];
        }

        private async Task RoundTrip<TPage>(Action<IRenderedComponent<TPage>> edit, Action<IRenderedComponent<TPage>> check) where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            var (radio, link) = await ShellJobsTests.StartRadio("HA2", "--fill 00");
            try
            {
                await Job(link, read: true);
                edit(Render<TPage>());
                await Job(link, read: false);
                await Job(link, read: true);
                var page = Render<TPage>();
                page.WaitForAssertion(() => check(page));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        private static async Task Job(string link, bool read)
        {
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Func<string, int, int, Task> progress = (status, p, t) =>
            {
                if (status is "Success" or "Fail") done.TrySetResult(status);
                return Task.CompletedTask;
            };
            Assert.True(CpsService.HandShake(link, "HA2", PasswordUtil.GetPwd("", "", read)).Success);
            if (read) await CpsService.Read(link, "HA2", progress);
            else await CpsService.Write(link, "HA2", progress);
            Assert.Equal("Success", await done.Task.WaitAsync(TimeSpan.FromSeconds(60)));
        }

        [Fact]
        public Task ZoneAndScanList_ChannelsPickedInTheDrawerComeBackAfterWriteAndRead() => ShellJobsTests.OnRadio("HA2", async link =>
        {
            // After New: three channels, a zone holding the first and third, a scan list the second and third.
            CpsService.InitFactoryDataByNewCps("HA2");
            var channels = Render<ZentaRo.Pages.HA2.Channel>();
            foreach (var name in new[] { "A", "B", "C" }) Type(channels, "ChannelSheetName", name);
            Pick(Render<ZentaRo.Pages.HA2.Zone>(), 1, "A", "C");
            Pick(Render<ZentaRo.Pages.HA2.Scan>(), 1, "B", "C");
            await Job(link, read: false);
            await Job(link, read: true);
            Assert.Equal(new[] { "A", "C" }, Pick(Render<ZentaRo.Pages.HA2.Zone>(), 2));
            Assert.Equal(new[] { "B", "C" }, Pick(Render<ZentaRo.Pages.HA2.Scan>(), 2));
        });

        /// <summary>
        /// Opens the drawer of the row fromEnd rows from the end (the empty row's adds an entry),
        /// ticks the channels of these names and saves; gives the names ticked before.
        /// </summary>
        private static IEnumerable<string> Pick<TPage>(IRenderedComponent<TPage> page, int fromEnd, params string[] names) where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            page.FindAll("tbody tr")[^fromEnd].QuerySelector("button")!.Click();
            var ticked = page.FindAll(".m-drawer label").Where(l => l.QuerySelector("input")!.HasAttribute("checked")).Select(l => l.TextContent.Trim().Split(' ')[1]).ToList();
            foreach (var name in names) page.FindAll(".m-drawer label").Single(l => l.TextContent.Trim().Split(' ')[1] == name).QuerySelector("input")!.Change(true);
            page.FindAll(".m-drawer button").First(b => b.TextContent.Contains("Save")).Click();
            return ticked;
        }
    }
}
