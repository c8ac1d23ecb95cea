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
    /// The data a shell job (Open, New, Read) hands from a model's Cps class to its pages.
    /// </summary>
    public class PageDataTests : AppTestContext
    {
        [Fact]
        public async Task Open_HA1GZonePageShowsTheZonesOfTheFile()
        {
            var path = Path.Combine(Path.GetTempPath(), $"HA1G_{Guid.NewGuid():N}.json");
            File.WriteAllText(path, "{\"HA1G_ZoneData\":[{\"AreaSheetIndex\":0,\"AreaSheetName\":\"Hills\",\"AreaSheeStatus\":true}]}");
            Assert.True(await CpsService.Open(path, "HA1G"));
            File.Delete(path);
            var page = Render<ZentaRo.Pages.HA1G.Zone>();
            page.WaitForAssertion(() => Assert.Contains("Hills", page.Markup));
        }

        [Fact]
        public void New_RA88InfoPageShowsTheFactorySettingsFile()
        {
            // The model code comes from RA88_ParaData in the shipped RA88 factory settings file.
            CpsService.InitFactoryDataByNewCps("RA88");
            var page = Render<ZentaRo.Pages.RA88.Info>();
            page.WaitForAssertion(() => Assert.Contains(page.FindAll("input"), i => i.GetAttribute("value")?.StartsWith("SYVENEX2S") == true));
        }
    }
}
