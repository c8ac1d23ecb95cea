using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using CpsHelper.Spec;
using Serilog;
using Xunit;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Faults seen reading and writing radios from the program's start: the log, and a Read of a
    /// blank (0xFF) H1. The round trips on a radio of zeros are in RadioFamiliesTests.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class ReadWriteFaultsTests
    {
        [Fact]
        public async Task Start_SetsUpTheLogBesideTheProgram()
        {
            // A free port: a port in use would end the start with an exception.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Log.CloseAndFlush();
            new Thread(() => ZentaRo.Host.Program.Main(new[] { "--port", port.ToString() })) { IsBackground = true }.Start();
            // Served: the start has run through (the app's services are built once per process).
            using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
            for (var i = 0; i < 100; i++)
            {
                try { await http.GetStringAsync("/"); break; } catch (HttpRequestException) { await Task.Delay(100); }
            }
            var marker = Guid.NewGuid().ToString();
            LogsUtil.Error(marker);
            Log.CloseAndFlush();
            Assert.Contains(marker, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ZentaRo.log")));
        }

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
