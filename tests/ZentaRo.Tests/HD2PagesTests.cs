using Bunit;
using CpsHelper.Comm;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The HD2/RB48D pages against the radio stand-in: a value changed on a page is written and
    /// comes back on the next read.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class HD2PagesTests : AppTestContext
    {
        [Fact]
        public async Task ListAndFieldEditsComeBackAfterWriteAndRead()
        {
            var (radio, link) = await ShellJobsTests.StartRadio("HD2", "--fill 00");
            try
            {
                await RadioFamiliesTests.Job(link, "HD2", read: true);
                // A blank radio has no channels: the first empty row becomes channel 0.
                var page = Render<ZentaRo.Pages.HD2.Channel>();
                Edit(page, 0, "ChannelSheetName", "HILLS");
                Edit(page, 0, "ReciverFre", "446.5");
                Edit(page, 0, "LaunchFre", "446.5");
                var keys = Render<ZentaRo.Pages.HD2.KeySetting>();
                keys.FindAll(".m-subheader").Single(h => h.TextContent == "PressTime").ParentElement!.NextElementSibling!.QuerySelector("input")!.Input("9");
                await RadioFamiliesTests.Job(link, "HD2", read: false);
                await RadioFamiliesTests.Job(link, "HD2", read: true);
                Assert.Equal("HILLS", (RDTP_RRCP_ReadAndWrite.hashTable["HD2_ChannelData"] as List<HD2_Channel>)![0].ChannelSheetName);
                page = Render<ZentaRo.Pages.HD2.Channel>();
                Assert.Contains("HILLS", page.Markup);
                Assert.Equal(9, (RDTP_RRCP_ReadAndWrite.hashTable["HD2_SettingData"] as HD2_Setting)!.PressTime);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>The packed FM byte 4 keeps dual watch, work mode and work channel apart.</summary>
        [Fact]
        public void FM_SettingByteKeepsDualWatchModeAndChannelApart()
        {
            var image = new global::ZentaRo.Model.Spec.HD2.HD2_FMSetting { RadioDW = true, WorkMode = 1, WorkCH = 5 }.ToByteArrayByModel();
            var back = image.FromByteArray<global::ZentaRo.Model.Spec.HD2.HD2_FMSetting>();

            Assert.Equal(6, image.Length);
            Assert.True(back.RadioDW);
            Assert.Equal(1, back.WorkMode);
            Assert.Equal(5, back.WorkCH);
        }

        /// <summary>The DMR setting bytes of wakeup retries and ack delay come back as read, not as 1.</summary>
        [Fact]
        public void DMR_SettingKeepsMultiValuedBytes()
        {
            var image = new byte[HD2_DMRSetting.ByteOverallLen];
            image[10] = 3;
            image[11] = 7;

            var back = image.FromByteArray<HD2_DMRSetting>().ToByteArrayByModel();

            Assert.Equal(3, back[10]);
            Assert.Equal(7, back[11]);
        }

        /// <summary>After New, a station set in row 2 only (row 1 empty) is written in row 2 with its frequency.</summary>
        [Fact]
        public Task FM_StationBelowAnEmptyRowComesBack() => ShellJobsTests.OnRadio("HD2", async link =>
        {
            CpsService.InitFactoryDataByNewCps("HD2");
            Edit(Render<ZentaRo.Pages.HD2.FM>(), 1, "Frequency", "99.9");
            await RadioFamiliesTests.Job(link, "HD2", read: false);
            await RadioFamiliesTests.Job(link, "HD2", read: true);
            Assert.Equal(99.9, (RDTP_RRCP_ReadAndWrite.hashTable["HD2_FMData"] as HD2_FMSetting)!.FMList[1].Frequency);
        });

        /// <summary>After New, a channel row named before its receive frequency is typed: Write goes through, with no channel.</summary>
        [Fact]
        public Task Channel_RowWithoutReceiveFrequencyIsWrittenAsNoChannel() => ShellJobsTests.OnRadio("HD2", async link =>
        {
            CpsService.InitFactoryDataByNewCps("HD2");
            Edit(Render<ZentaRo.Pages.HD2.Channel>(), 0, "ChannelSheetName", "HILLS");
            await RadioFamiliesTests.Job(link, "HD2", read: false);
            await RadioFamiliesTests.Job(link, "HD2", read: true);
            Assert.Empty((RDTP_RRCP_ReadAndWrite.hashTable["HD2_ChannelData"] as List<HD2_Channel>)!);
        });

        [Fact]
        public async Task AddressBookContactsComeBackAfterWriteAndReadToTheRadio()
        {
            await ShellJobsTests.OnRadio("HD2", async link =>
            {
                var session = Services.GetRequiredService<ISessionStorageService>();
                await session.SetItem("Com", link);
                await session.SetItem("Spec", "HD2");
                CpsService.InitFactoryDataByNewCps("HD2");
                var page = Render<ZentaRo.Pages.HD2.AddressBookContacts>();
                Edit(page, 0, "ContactID", "1234567");
                Edit(page, 0, "CallAlias", "ALICE");
                Edit(page, 1, "ContactID", "7654321");
                Edit(page, 1, "CallAlias", "BOB");
                await page.FindAll("button").Single(b => b.TextContent == "联系人写频").ClickAsync(new());
                // New: the table has no contacts until the read.
                CpsService.InitFactoryDataByNewCps("HD2");
                page = Render<ZentaRo.Pages.HD2.AddressBookContacts>();
                Assert.DoesNotContain("ALICE", page.Markup);
                await page.FindAll("button").Single(b => b.TextContent == "联系人读频").ClickAsync(new());
                var contacts = (List<HD2_AddrBookContact>)RDTP_RRCP_ReadAndWrite.hashTable["HD2_AddressBookConacts"];
                Assert.Equal(new int?[] { 1234567, 7654321 }, contacts.Select(c => c.ContactID));
                page.WaitForAssertion(() => Assert.Contains("BOB", page.Markup));
                Assert.Contains("ALICE", page.Markup);
            });
        }

        /// <summary>Types the text into the row's cell under the heading, as a user does.</summary>
        private static void Edit<TPage>(IRenderedComponent<TPage> page, int row, string heading, string text) where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            var col = page.FindAll("th.ds-col-heading").ToList().FindIndex(h => h.TextContent == heading);
            page.FindAll("tbody tr")[row].QuerySelectorAll("td")[col].DoubleClick();
            page.Find("input.ds-editor").Input(text);
            page.Find("input.ds-editor").KeyDown("Enter");
        }
    }
}
