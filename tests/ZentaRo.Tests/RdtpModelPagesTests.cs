using AngleSharp.Dom;
using Bunit;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Mxl.Blazor;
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
    /// the radio stand-in, open the page, change a value, Save, Write, read again: the page shows
    /// the value written.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class RdtpModelPagesTests : BunitContext
    {
        public RdtpModelPagesTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddMxlBlazor(o => o.Locale = new BlazorComponent.Locale("en-US", "zh-CN"))
                .AddI18n(EmbededUtil.GetRes().Select(r => (r.Key, BlazorComponent.I18n.I18nReader.Read(new StreamReader(EmbededUtil.GetSpecifiedLocaleStream(r.Value)).ReadToEnd()))).ToArray());
            Services.AddAppServices();
            Services.AddHotKeys2();
        }

        /// <summary>A settings page (RB58F's, the RB58 page over RB58FCps' table).</summary>
        [Fact]
        public Task SettingsPage_ChangeComesBackAfterWriteAndRead() =>
            PickWriteRead<ZentaRo.Pages.RB58F.Settings>("RB58F", "SquelchLevel", 5,
                () => (RDTP_RRCP_ReadAndWrite.hashTable["RB58_SettingData"] as RB58_Settings)!.SquelchLevel);

        /// <summary>A page over one entry of a list the Cps keeps (RB58F's scan).</summary>
        [Fact]
        public Task ListEntryPage_ChangeComesBackAfterWriteAndRead() =>
            PickWriteRead<ZentaRo.Pages.RB58F.Scan>("RB58F", "ScanMode", 1,
                () => (RDTP_RRCP_ReadAndWrite.hashTable["RB58_ScanData"] as List<RB58_Scan>)![0].ScanMode);

        /// <summary>
        /// Read, open page TPage, pick item <paramref name="index"/> of the select labelled
        /// <paramref name="label"/>, Save, Write, Read: the table holds the value and the page
        /// opened again shows it.
        /// </summary>
        private async Task PickWriteRead<TPage>(string spec, string label, int index, Func<int?> stored) where TPage : IComponent
        {
            var (radio, link) = await ShellJobsTests.StartRadio(spec, "--fill 00");
            try
            {
                await Job(link, spec, read: true);
                var page = Render<TPage>();
                Assert.NotEqual(index.ToString(), Select(page, label).QuerySelector("option[selected]")?.GetAttribute("value"));
                Select(page, label).Change(index.ToString());
                page.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();
                await Job(link, spec, read: false);
                await Job(link, spec, read: true);
                Assert.Equal(index, stored());
                page = Render<TPage>();
                Assert.Equal(index.ToString(), Select(page, label).QuerySelector("option[selected]")?.GetAttribute("value"));
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        private static IElement Select<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            page.FindAll("div.m-select").Single(d => d.QuerySelector("label")?.TextContent == label).QuerySelector("select")!;

        private static async Task Job(string link, string spec, bool read)
        {
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Func<string, int, int, Task> progress = (status, p, t) =>
            {
                if (status is "Success" or "Fail") done.TrySetResult(status);
                return Task.CompletedTask;
            };
            Assert.True(CpsService.HandShake(link, spec, PasswordUtil.GetPwd("", "", read)).Success);
            if (read) await CpsService.Read(link, spec, progress);
            else await CpsService.Write(link, spec, progress);
            Assert.Equal("Success", await done.Task.WaitAsync(TimeSpan.FromSeconds(30)));
        }
    }
}
