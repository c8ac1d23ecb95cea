using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Serilog;
using Xunit;
using ZentaRo.Utils;

// The app's services are built once per process in the program (EmbededUtil caches each
// culture's table in a plain dictionary), so the tests that build them run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZentaRo.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task Start_ServesHostPageAndBlazorScriptAndLogsBesideTheProgram()
        {
            // A free port: a port in use would end the start with an exception.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            Log.CloseAndFlush();
            var thread = new Thread(() => ZentaRo.Host.Program.Main(new[] { "--port", port })) { IsBackground = true };
            thread.Start();
            using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
            string page = null;
            for (var i = 0; i < 100 && page == null; i++)
            {
                try { page = await http.GetStringAsync("/"); } catch (HttpRequestException) { await Task.Delay(100); }
            }
            Assert.Contains("id=\"app\"", page);
            var js = await http.GetAsync("/_framework/blazor.server.js");
            Assert.True(js.IsSuccessStatusCode);
            // What LogsUtil writes lands in the log file the start set up.
            var marker = Guid.NewGuid().ToString();
            LogsUtil.Error(marker);
            Log.CloseAndFlush();
            Assert.Contains(marker, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ZentaRo.log")));
        }
    }
}
