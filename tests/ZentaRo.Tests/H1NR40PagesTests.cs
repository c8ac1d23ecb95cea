using BlazorComponent;
using Bunit;
using CpsHelper.Spec;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Ext;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The H1 and NR40 pages the left menus name, one of each kind: a list table over twin model
    /// classes, a settings page with its field checks, and the shared analog APRS view.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class H1NR40PagesTests : AppTestContext
    {

        /// <summary>
        /// A radio ID added and named on the NR40 radio ID list page is written to the radio and
        /// comes back on the next read.
        /// </summary>
        [Fact]
        public async Task RadioIdAddedOnThePageComesBackFromTheRadio()
        {
            var (radio, link) = await ShellJobsTests.StartRadio("NR40", "--fill 00");
            try
            {
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                var page = Render<ZentaRo.Pages.NR40.DMRService.RadioId>();
                Assert.Empty(page.FindAll("tbody tr"));
                page.Find("button").Click();
                page.Find("tbody input").Input("Base");
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                var ids = Assert.IsType<List<NR40_RadioID>>(NR40Cps.NR40_Table["NR40_RadioIDList"]);
                Assert.Equal(("Base", (int?)1), (Assert.Single(ids).Alias, ids[0].Id));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// A quick text added and typed on the H1 quick text page is written to the radio and
        /// comes back, text and all, on the next read.
        /// </summary>
        [Fact]
        public async Task QuickTextAddedOnTheH1PageComesBackFromTheRadio()
        {
            var (radio, link) = await ShellJobsTests.StartRadio("H1", "--fill 00");
            try
            {
                await RadioFamiliesTests.Job(link, "H1", read: true);
                var page = Render<ZentaRo.Pages.H1.DMRService.QuickTextInfo>();
                Assert.Empty(page.FindAll("tbody tr"));
                page.Find("button").Click();
                page.Find("tbody input").Input("On my way");
                await RadioFamiliesTests.Job(link, "H1", read: false);
                await RadioFamiliesTests.Job(link, "H1", read: true);
                Assert.Equal("On my way", Render<ZentaRo.Pages.H1.DMRService.QuickTextInfo>().Find("tbody input").GetAttribute("value"));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// The H1 FM page shows the frequencies of an opened file, and a frequency typed outside
        /// 76–108 MHz is set to the nearer end when the field is left.
        /// </summary>
        [Fact]
        public async Task FmFrequencyOutsideTheBandIsSetToItsEnd()
        {
            await OpenModelFile("H1", "{\"H1_Radio\":{\"FMFreqList\":[{\"Frequency\":98.5,\"FrequencyStr\":\"98.50000\",\"ScanAdd\":1}]}}");
            var page = Render<ZentaRo.Pages.H1.Common.FM>();
            Assert.Equal("98.50000", page.Find("tbody input").GetAttribute("value"));
            page.Find("tbody input").Input("120");
            page.Find("tbody input").Blur();
            var freq = Assert.Single(Assert.IsType<H1_Radio>(H1Cps.H1_Table["H1_Radio"]).FMFreqList!);
            Assert.Equal((108d, "108.00000"), (freq.Frequency, freq.FrequencyStr));
        }

        /// <summary>
        /// The analog APRS view shows the callsign of an opened H1 file and passes what is typed
        /// through the page's callsign check (upper case, letters and digits only).
        /// </summary>
        [Fact]
        public async Task AnalogAprsViewEditsTheCallsignThroughThePageCheck()
        {
            await OpenModelFile("H1", "{\"H1_AprsSimulate\":{\"AprsCommon_CallsignCode\":\"AB1CD\"}}");
            var page = Render<ZentaRo.Pages.H1.Common.Aprs.AprsSimulate>();
            page.FindAll("input").First(i => i.GetAttribute("value") == "AB1CD").Input("ze-9x");
            Assert.Equal("ZE9X", Assert.IsType<H1_AprsSimulate>(H1Cps.H1_Table["H1_AprsSimulate"]).AprsCommon_CallsignCode);
        }

        /// <summary>
        /// An H1 file whose menu entry holds no menu lists: each menu page opens and fills in its
        /// own list of that entry.
        /// </summary>
        [Fact]
        public async Task H1MenuPagesOpenOnAMenuEntryWithoutLists()
        {
            await OpenModelFile("H1", "{\"H1_MenuData\":{}}");
            Render<ZentaRo.Pages.H1.Common.Menu.CommonMenu>();
            Render<ZentaRo.Pages.H1.Common.Menu.SettingMenu>();
            Render<ZentaRo.Pages.H1.Common.Menu.DigitalMenu>();
            Render<ZentaRo.Pages.H1.Common.Menu.AnalogMenu>();
            var menus = Assert.IsType<ZentaRo.Model.Spec.H1.Menu.H1_MenuData>(H1Cps.H1_Table["H1_MenuData"]);
            Assert.All(new[] { menus.CommonMenuData, menus.SettingMenuData, menus.DigitalMenuData, menus.AnalogMenuData }, l => Assert.NotEmpty(l));
        }

        /// <summary>
        /// An NR40 file whose menu entry holds no menu lists: each menu page opens and fills in its
        /// own list of that entry.
        /// </summary>
        [Fact]
        public async Task NR40MenuPagesOpenOnAMenuEntryWithoutLists()
        {
            await OpenModelFile("NR40", "{\"NR40_MenuData\":{}}");
            Render<ZentaRo.Pages.NR40.Common.Menu.CommonMenu>();
            Render<ZentaRo.Pages.NR40.Common.Menu.SettingMenu>();
            Render<ZentaRo.Pages.NR40.Common.Menu.DigitalMenu>();
            Render<ZentaRo.Pages.NR40.Common.Menu.AnalogMenu>();
            var menus = Assert.IsType<ZentaRo.Model.Spec.NR40.Menu.NR40_MenuData>(NR40Cps.NR40_Table["NR40_MenuData"]);
            Assert.All(new[] { menus.CommonMenuData, menus.SettingMenuData, menus.DigitalMenuData, menus.AnalogMenuData }, l => Assert.NotEmpty(l));
        }

        /// <summary>
        /// A DTMF contact file with the headers but no rows, imported on the H1 page, leaves the
        /// contact list as it was (never empty).
        /// </summary>
        [Fact]
        public async Task H1DtmfContactImportOfAFileWithoutRowsKeepsTheList()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            var page = Render<ZentaRo.Pages.H1.AnalogServices.DTMF.DTMFList>();
            typeof(ZentaRo.Pages.H1.AnalogServices.DTMF.DTMFList).GetMethod("SetCsvFileName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(page.Instance, [false]);
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, [string.Join(",", ZentaRo.Model.Spec.H1.CSVMap.DTMF.DTMFListMap.cSVModels.Where(l => l.Name != "Error").Select(l => l.ExportName))], CommUtil.GetGB2312Encoding());
            await PageFile(page, "ImportData", file);
            File.Delete(file);
            Assert.NotEmpty(page.Instance.List_Model);
        }

        /// <summary>
        /// HA1UV's power-on image (H1's page): Write with no picture gives the page's message and
        /// sends nothing; with a picture its 40 pages reach the radio and the dialog ends on success.
        /// </summary>
        [Fact]
        public async Task PowerOnImageOfHA1UVReachesTheRadio()
        {
            var (radio, link) = await ShellJobsTests.StartRadio("HA1UV");
            var log = new List<string>();
            radio.ErrorDataReceived += (_, e) => { lock (log) log.Add(e.Data ?? ""); };
            try
            {
                var session = Services.GetRequiredService<ISessionStorageService>();
                await session.SetItem("Com", link);
                await session.SetItem("Spec", "HA1UV");
                var popups = Services.GetRequiredService<IPopupService>();
                var page = Render<ZentaRo.Pages.H1.Tool.PowerOnImage>();
                Func<Task> write = () => page.FindAll("button").First(b => b.TextContent.Contains("Write")).ClickAsync(new());
                await write();
                Assert.Equal("SavePowerOnImgNull", Assert.Single(popups.Snackbars).Content);
                lock (log) Assert.DoesNotContain(log, l => l.Contains("handshake"));
                // A picture loaded (the file dialog is not in tests): the loader's mark, over the page's 40960-byte buffer.
                typeof(ZentaRo.Pages.H1.Tool.PowerOnImage).GetField("fileContent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.SetValue(page.Instance, "png");
                await write();
                page.WaitForAssertion(() => Assert.Contains(popups.Snackbars, s => s.Type == AlertTypes.Success), TimeSpan.FromSeconds(30));
                Assert.False(page.Instance.progDlg);
                lock (log) Assert.Equal(40, log.Count(l => l.Contains("write 63 page")));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// File ▸ New for H1 loads the shipped factory file: the Info page shows the radio's bands,
        /// an RX frequency typed inside a band on the channel page stays, and the table writes.
        /// </summary>
        [Fact]
        public async Task NewH1ShowsItsBandsKeepsATypedFrequencyAndWrites()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            Assert.Contains("400-480", Render<ZentaRo.Pages.H1.RedioInfo>().Markup);
            var page = Render<ZentaRo.Pages.H1.Channel.Chanel>();
            // The rows show once the page has loaded and the list has sized itself.
            page.WaitForAssertion(() => Assert.Contains("VFOA", page.Markup));
            page.Find("button").Click();
            // The list renders the added row in a later pass.
            page.WaitForAssertion(() => Assert.Contains("CH-01", page.Markup));
            page.FindAll("tbody tr").First(r => r.TextContent.Contains("CH-01")).Click();
            page.FindAll("tbody tr input")[1].Input("145.5");
            page.FindAll("tbody tr input")[1].Blur();
            Assert.Equal("145.50000", ((List<H1_Channel>)H1Cps.H1_Table["H1_ChannelList"])[2].RxFrequencyStr);
            await ShellJobsTests.OnRadio("H1", link => RadioFamiliesTests.Job(link, "H1", read: false));
        }

        /// <summary>
        /// Zone ▸ Add on NR40 after File ▸ New (no zones) adds a zone, which comes back from the
        /// radio after Write and Read.
        /// </summary>
        [Fact]
        public async Task NewNR40ZoneAddedOnThePageComesBackFromTheRadio()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            var page = Render<ZentaRo.Pages.NR40.Zone.Zone>();
            page.WaitForAssertion(() => Assert.DoesNotContain("loading.gif", page.Markup));
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            await ShellJobsTests.OnRadio("NR40", async link =>
            {
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
            });
            Assert.Single(Assert.IsType<List<NR40_Zone>>(NR40Cps.NR40_Table["NR40_ZoneList"]));
        }

        /// <summary>
        /// File ▸ New for NR40 loads the shipped factory file: the Info page shows the radio's bands
        /// and an RX frequency typed inside a band on NR40's own channel page stays.
        /// </summary>
        [Fact]
        public void NewNR40ShowsItsBandsAndKeepsATypedFrequency()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            Assert.Contains("400-480", Render<ZentaRo.Pages.NR40.Common.Info>().Markup);
            var page = Render<ZentaRo.Pages.NR40.Channel.Chanel>();
            page.WaitForAssertion(() => page.FindAll("tbody tr td")[0].Click());
            page.FindAll("tbody tr input")[1].Input("145.5");
            page.FindAll("tbody tr input")[1].Blur();
            Assert.Equal("145.50000", ((List<NR40_Channel>)NR40Cps.NR40_Table["NR40_ChannelList"])[0].RxFrequencyStr);
        }

        /// <summary>
        /// Add, twice, on an empty list after File ▸ New (H1 favourite contacts, NR40 contacts)
        /// adds two entries, which come back from the radio after Write and Read.
        /// </summary>
        [Fact]
        public async Task NewListAddedTwiceOnThePageComesBackFromTheRadio()
        {
            async Task AddTwiceWriteRead<TPage>(string spec) where TPage : Microsoft.AspNetCore.Components.IComponent
            {
                CpsService.InitFactoryDataByNewCps(spec);
                var page = Render<TPage>();
                page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
                page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
                await ShellJobsTests.OnRadio(spec, async link =>
                {
                    await RadioFamiliesTests.Job(link, spec, read: false);
                    await RadioFamiliesTests.Job(link, spec, read: true);
                });
            }
            await AddTwiceWriteRead<ZentaRo.Pages.H1.DMRService.FavoriteContactInfo>("H1");
            Assert.Equal(2, Assert.IsType<List<H1_DMRContact>>(H1Cps.H1_Table["H1_FavoriteContact"]).Count);
            await AddTwiceWriteRead<ZentaRo.Pages.NR40.DMRService.ContactInfo>("NR40");
            Assert.Equal(2, Assert.IsType<List<ZentaRo.Model.Spec.NR40.List.NR40_DMRContact>>(NR40Cps.NR40_Table["NR40_DMRContact"]).Count);
        }

        /// <summary>
        /// Two NR40 channels added to an empty list get their own numbers: the second, edited in
        /// its dialog, comes back from the radio after Write and Read, and the first is unchanged.
        /// </summary>
        [Fact]
        public async Task NR40ChannelAddedToAnEmptyListIsTheOneItsDialogEdits()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            NR40Cps.NR40_Table["NR40_ChannelList"] = new List<NR40_Channel>();
            var page = Render<ZentaRo.Pages.NR40.Channel.Chanel>();
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            page.WaitForAssertion(() => page.FindAll("tbody tr .mx-edit")[1].Click());
            page.WaitForAssertion(() => page.FindAll(".m-dialog input[type=text]")[0].Input("Base"));
            page.FindAll(".m-dialog button").First(b => b.TextContent.Contains("OK")).Click();
            await ShellJobsTests.OnRadio("NR40", async link =>
            {
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
            });
            var channels = Assert.IsType<List<NR40_Channel>>(NR40Cps.NR40_Table["NR40_ChannelList"]);
            Assert.Equal(["CH-01", "Base"], channels.Select(c => c.ChName));
        }

        /// <summary>
        /// NR40 channels read from the radio (tones off), exported by the channel page, one tone
        /// set in the file and imported again: the page shows it, and it comes back after Write
        /// and Read.
        /// </summary>
        [Fact]
        public async Task NR40ChannelPageImportsItsOwnExport()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            // Two channels named and tuned, as typed on the page.
            var channels = (List<NR40_Channel>)NR40Cps.NR40_Table["NR40_ChannelList"];
            channels.RemoveRange(2, channels.Count - 2);
            channels.ForEach(c => (c.ChName, c.RxFrequency, c.RxFrequencyStr, c.TxFrequency, c.TxFrequencyStr) = ($"CH-{c.ChNum + 1}", 145.5, "145.50000", 145.5, "145.50000"));
            await ShellJobsTests.OnRadio("NR40", async link =>
            {
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                var page = Render<ZentaRo.Pages.NR40.Channel.Chanel>();
                page.WaitForAssertion(() => Assert.Contains("CH-2", page.Markup));
                var file = Path.GetTempFileName();
                await PageFile(page, "ExportData", file);
                var lines = File.ReadAllLines(file, CommUtil.GetGB2312Encoding());
                lines[1] = new System.Text.RegularExpressions.Regex("OFF").Replace(lines[1], "88.5", 1);
                File.WriteAllLines(file, lines, CommUtil.GetGB2312Encoding());
                await PageFile(page, "ReadFile", file);
                File.Delete(file);
                page.WaitForAssertion(() => Assert.Contains("88.5", page.Markup));
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                Assert.Equal("88.5", ((List<NR40_Channel>)NR40Cps.NR40_Table["NR40_ChannelList"])[0].DecSubToneStr);
            });
        }

        /// <summary>
        /// A key added on the NR40 encryption page, exported, its value changed in the file and
        /// imported again: the page shows the file's value, and it comes back after Write and Read.
        /// </summary>
        [Fact]
        public async Task NR40EncryptPageImportsItsOwnExport()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            await ShellJobsTests.OnRadio("NR40", async link =>
            {
                var page = Render<ZentaRo.Pages.NR40.DMRService.EncryptInfo>();
                page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
                var file = Path.GetTempFileName();
                await PageFile(page, "ExportData", file);
                var key = ((List<NR40_EncryptInfo>)NR40Cps.NR40_Table["NR40_EncryptInfoList"])[0].EncryptPassword;
                File.WriteAllText(file, File.ReadAllText(file, CommUtil.GetGB2312Encoding()).Replace(key, "0123456789ABCDEF"), CommUtil.GetGB2312Encoding());
                await PageFile(page, "ImportData", file);
                File.Delete(file);
                page.WaitForAssertion(() => Assert.Contains("0123456789ABCDEF", page.Markup));
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                Assert.Equal("0123456789ABCDEF", Assert.Single((List<NR40_EncryptInfo>)NR40Cps.NR40_Table["NR40_EncryptInfoList"]).EncryptPassword);
            });
        }

        /// <summary>
        /// Two roam lists imported on the NR40 roam list page, written and read back: the page
        /// opens on both.
        /// </summary>
        [Fact]
        public async Task NR40RoamListsImportedComeBackOnThePage()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            ((List<NR40_Channel>)NR40Cps.NR40_Table["NR40_ChannelList"]).ForEach(c => c.ChName = $"CH-{c.ChNum + 1}");
            await ShellJobsTests.OnRadio("NR40", async link =>
            {
                var page = Render<ZentaRo.Pages.NR40.List.RoamList>();
                var file = Path.GetTempFileName();
                File.WriteAllLines(file, ["Index,漫游列表别名,信号强度阈值,主动站点漫游,返回当前信道,跟随主站点设置,Area_ChannelList", "1,North,-100,开启,关闭,关闭,CH-1|CH-2", "2,South,-90,关闭,开启,关闭,CH-3"], CommUtil.GetGB2312Encoding());
                typeof(ZentaRo.Pages.NR40.List.RoamList).GetMethod("SetCsvFileName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(page.Instance, [false]);
                await PageFile(page, "ImportData", file);
                File.Delete(file);
                await RadioFamiliesTests.Job(link, "NR40", read: false);
                await RadioFamiliesTests.Job(link, "NR40", read: true);
                var rows = Render<ZentaRo.Pages.NR40.List.RoamList>().FindAll("tbody tr[id^=row-]");
                // The lists' names and members are not among the items NR40 sends, only their count.
                Assert.Equal(["1", "2"], rows.Select(r => r.Children[0].TextContent));
            });
        }

        /// <summary>
        /// Add on the H1 auto relay frequency list after File ▸ New (one blank entry) adds one.
        /// </summary>
        [Fact]
        public void NewH1AutoRelayFrequencyListAddsAnEntry()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            var page = Render<ZentaRo.Pages.H1.List.AutoRptFreq>();
            page.FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            Assert.Equal(2, Assert.IsType<List<H1_AutoRptFreq>>(H1Cps.H1_Table["H1_AutoRptFreqList"]).Count);
        }

        /// <summary>
        /// A menu ticked and unticked again on the NR40 digital menu page unticks its entries too,
        /// so the entries Write sends follow the tree.
        /// </summary>
        [Fact]
        public void NR40DigitalMenuUntickedUnticksItsEntries()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            TickThenUntick(Render<ZentaRo.Pages.NR40.Common.Menu.DigitalMenu>(), "联系人");
            var menus = Assert.IsType<ZentaRo.Model.Spec.NR40.Menu.NR40_MenuData>(NR40Cps.NR40_Table["NR40_MenuData"]);
            Assert.DoesNotContain(menus.DigitalMenuData.Find(m => m.Id == "Contact")!.Children, c => c.Selected);
        }

        /// <summary>
        /// A menu ticked and unticked again on the H1 digital menu page unticks its entries too,
        /// so the entries Write sends follow the tree.
        /// </summary>
        [Fact]
        public void H1DigitalMenuUntickedUnticksItsEntries()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            TickThenUntick(Render<ZentaRo.Pages.H1.Common.Menu.DigitalMenu>(), "联系人");
            var menus = Assert.IsType<ZentaRo.Model.Spec.H1.Menu.H1_MenuData>(H1Cps.H1_Table["H1_MenuData"]);
            Assert.DoesNotContain(menus.DigitalMenuData.Find(m => m.Id == "Contact")!.Children, c => c.Selected);
        }

        /// <summary>
        /// A DTMF system added on the NR40 page gets an E/F tone time its list offers (100 ms).
        /// </summary>
        [Fact]
        public void NR40DTMFSystemAddedHasAListedToneTime()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            Render<ZentaRo.Pages.NR40.AnalogServices.DTMF.DTMFSystem>().FindAll("button").First(b => b.TextContent.Contains("Add")).Click();
            var systems = Assert.IsType<List<ZentaRo.Model.Spec.NR40.List.NR40_DTMFSystem>>(NR40Cps.NR40_Table["NR40_DTMFSystemList"]);
            Assert.Equal(("100", 10), (systems[^1].ToneE_F_TimeName, systems[^1].ToneE_F_Time));
        }

        /// <summary>NR40's P1 and P2 long-press keys, written and read, each keep their own function.</summary>
        [Fact]
        public void NR40P1AndP2LongPressKeepTheirOwnKeys()
        {
            CpsService.InitFactoryDataByNewCps("NR40");
            var keys = (NR40_KeyOpt)NR40Cps.NR40_Table["NR40_KeyOpt"];
            (keys.P1_Long, keys.P2_Long) = (3, 5);
            var back = CpsHelper.Spec.NR40.NR40NewReadUtil.GetKeyOpt(CpsHelper.Spec.NR40.NR40NewWriteUtil.WriteKeyOpt(new CpsHelper.Spec.NR40.Model.NR40NewDataModel.NewProgramData(1), keys));
            Assert.Equal(((int?)3, (int?)5), (back.P1_Long, back.P2_Long));
        }

        /// <summary>
        /// An encoding option picked in column 0 of the NR40 and H1 quick dial pages, on a row without an
        /// entry and again on it, is kept as that row's GroupCode and shows when the page reopens,
        /// also an option past the fifth (the decoding list has five). The last row (5) has the
        /// drop-down too, and a decoding option picked in column 1 of an existing entry becomes its
        /// GroupCode, leaving its name as it was.
        /// </summary>
        [Theory]
        [InlineData("NR40", typeof(ZentaRo.Pages.NR40.DMRService.QuickDialInfo))]
        [InlineData("H1", typeof(ZentaRo.Pages.H1.DMRService.QuickDialInfo))]
        public void QuickDialPicksAreKept(string model, Type pageType)
        {
            CpsService.InitFactoryDataByNewCps(model);
            HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
            var page = Render(b => { b.OpenComponent(0, pageType); b.CloseComponent(); });
            foreach (var (row, option) in new[] { (0, "12405"), (0, "12407"), (1, "12410") })
            {
                page.FindAll("tbody tr")[row].QuerySelectorAll("td.ds-cell")[0].MouseDown();
                page.Find("select.ds-select").Change(option);
            }
            var entries = Assert.IsType<HA1UV_DTMFList>(HA1UVCps.HA1UV_Table["HA1UV_DTMFData"]).DTMFSheetList;
            Assert.Equal([(0, (int?)4), (1, 7)], entries.Select(e => (e.DTMFSheetIndex, e.GroupCode)));
            var rows = Render(b => { b.OpenComponent(0, pageType); b.CloseComponent(); }).FindAll("tbody tr");
            Assert.Equal(("12407", "12410"), (rows[0].QuerySelectorAll("td.ds-cell")[0].TextContent, rows[1].QuerySelectorAll("td.ds-cell")[0].TextContent));
            page.FindAll("tbody tr")[5].QuerySelectorAll("td.ds-cell")[0].MouseDown();
            Assert.Single(page.FindAll("select.ds-select"));
            page.FindAll("tbody tr")[1].QuerySelectorAll("td.ds-cell")[1].MouseDown();
            page.Find("select.ds-select").Change("12416");
            Assert.Equal(((int?)2, ""), (entries[1].GroupCode, entries[1].DTMFSheetName));
        }

        /// <summary>Ticks the tree entry whose text holds the label, then unticks it.</summary>
        private static void TickThenUntick<T>(IRenderedComponent<T> page, string label) where T : Microsoft.AspNetCore.Components.IComponent
        {
            AngleSharp.Dom.IElement Box() => page.FindAll(".m-treeview-node__root").First(n => n.TextContent.Contains(label)).QuerySelector("input")!;
            Box().Change(true);
            Box().Change(false);
        }

        /// <summary>File ▸ Open of a file of the given model holding the given JSON.</summary>
        private static async Task OpenModelFile(string model, string json)
        {
            var path = Path.Combine(Path.GetTempPath(), $"{model}_{Guid.NewGuid():N}.json");
            File.WriteAllText(path, json);
            Assert.True(await CpsService.Open(path, model));
            File.Delete(path);
        }

        /// <summary>
        /// H1 channel import (a file with a channel whose TX differs from its RX): the page shows
        /// the file's TX, and it comes back from the radio after Write and Read.
        /// </summary>
        [Fact]
        public async Task H1ChannelImportKeepsTheFilesTxFrequency()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            await ShellJobsTests.OnRadio("H1", async link =>
            {
                var page = Render<ZentaRo.Pages.H1.Channel.Chanel>();
                page.WaitForAssertion(() => Assert.Contains("VFOA", page.Markup));
                // The page has no export: the file has the columns its import asks for.
                var columns = ZentaRo.Model.Spec.H1.CSVMap.Channel.ChannelMap.ChannelList.Where(l => l.Name != "Error").Select(l => page.Instance.T(l.Name)).ToList();
                string Row(params string[] cells) => string.Join(",", columns.Select((_, i) => i < cells.Length ? cells[i] : ""));
                var file = Path.GetTempFileName();
                File.WriteAllLines(file, [string.Join(",", columns), Row("VFOA", "VFOA", "145.00000", "145.00000"), Row("VFOB", "VFOB", "145.00000", "145.00000"), Row("1", "CH-01", "145.50000", "146.10000")], page.Instance.GetGB2312Encoding());
                await PageFile(page, "Import", file);
                File.Delete(file);
                page.WaitForAssertion(() => Assert.Contains("146.10000", page.Markup));
                await RadioFamiliesTests.Job(link, "H1", read: false);
                await RadioFamiliesTests.Job(link, "H1", read: true);
                var ch = ((List<H1_Channel>)H1Cps.H1_Table["H1_ChannelList"])[2];
                Assert.Equal(("145.50000", "146.10000"), (ch.RxFrequencyStr, ch.TxFrequencyStr));
            });
        }

        /// <summary>
        /// H1 contacts: the page's export (no Error column), with a contact written into it,
        /// imports through the page and shows.
        /// </summary>
        [Fact]
        public async Task H1ContactExportWithAContactImports()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            var page = Render<ZentaRo.Pages.H1.DMRService.ContactInfo>();
            await ImportExportWith(page, "Base,,123,,,\r\n");
            Assert.Contains("Base", page.Markup);
            Assert.Contains(((List<H1_DMRContact>)H1Cps.H1_Table["H1_DMRContact"]), c => c.CallAlias == "Base" && c.ContactID == 123);
        }

        /// <summary>
        /// H1 encryption keys: the page's export, with a key written into it, imports through the
        /// page, shows, and the key comes back from the radio after Write and Read.
        /// </summary>
        [Fact]
        public async Task H1EncryptKeyExportWithAKeyImportsAndComesBack()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            await ShellJobsTests.OnRadio("H1", async link =>
            {
                var page = Render<ZentaRo.Pages.H1.DMRService.EncryptInfo>();
                await ImportExportWith(page, "1,Key 1,1A2B3C4D5E\r\n");
                Assert.Contains("1A2B3C4D5E", page.Markup);
                await RadioFamiliesTests.Job(link, "H1", read: false);
                await RadioFamiliesTests.Job(link, "H1", read: true);
                Assert.Equal("1A2B3C4D5E", Assert.Single((List<ZentaRo.Model.Spec.H1.H1_EncryptInfo>)H1Cps.H1_Table["H1_EncryptInfoList"]).EncryptPassword);
            });
        }

        /// <summary>The page's own export with one more line appended, imported through the page.</summary>
        private static async Task ImportExportWith<T>(IRenderedComponent<T> page, string line) where T : Microsoft.AspNetCore.Components.IComponent
        {
            var file = Path.GetTempFileName();
            await PageFile(page, "ExportData", file);
            File.AppendAllText(file, line);
            await PageFile(page, "ImportData", file);
            File.Delete(file);
        }

        /// <summary>
        /// The page's own export or import of a file, as its button runs it once the file dialog
        /// (not in tests) gives the path.
        /// </summary>
        private static Task PageFile<T>(IRenderedComponent<T> page, string method, string file) where T : Microsoft.AspNetCore.Components.IComponent =>
            page.InvokeAsync(() => (Task)typeof(T).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(page.Instance, [file])!);
    }
}
