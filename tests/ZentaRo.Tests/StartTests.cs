using System.Net.Http;
using Xunit;

// The app's services are built once per process in the program (EmbededUtil caches each
// culture's table in a plain dictionary), so the tests that build them run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZentaRo.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task Start_ServesHostPageAndBlazorScript()
        {
            var port = "5181";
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
        }
    }
}
