using CpsHelper.Spec;
using Newtonsoft.Json;
using Xunit;
using ZentaRo.Core;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Faults seen reading and writing radios from the program's start: a Read of a blank (0xFF)
    /// H1 (the log is checked in StartTests), a Write after New for RB58. The round trips on a radio of zeros are in RadioFamiliesTests.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class ReadWriteFaultsTests
    {
        [Fact]
        public async Task H1_ReadOfBlankRadioLoads()
        {
            H1Cps.H1_Table.Clear();
            var (radio, link) = await ShellJobsTests.StartRadio("H1");
            try
            {
                await RadioFamiliesTests.Job(link, "H1", read: true);
                Assert.NotNull(H1Cps.H1_Table["H1_SetRadio"]);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>New loads the factory file; its channels are written and read back as they are.</summary>
        [Fact]
        public Task RB58_NewThenWriteAndRead() => ShellJobsTests.OnRadio("RB58", async link =>
        {
            CpsService.InitFactoryDataByNewCps("RB58");
            var factory = JsonConvert.SerializeObject(RB58Cps.RB58_Table["RB58_ChannelData"]);
            await RadioFamiliesTests.Job(link, "RB58", read: false);
            await RadioFamiliesTests.Job(link, "RB58", read: true);
            Assert.Equal(factory, JsonConvert.SerializeObject(RB58Cps.RB58_Table["RB58_ChannelData"]));
        });
    }
}
