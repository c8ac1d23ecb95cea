using CpsHelper.Spec;
using Xunit;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Faults seen reading and writing radios from the program's start: a Read of a blank (0xFF)
    /// H1 (the log is checked in StartTests). The round trips on a radio of zeros are in RadioFamiliesTests.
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
    }
}
