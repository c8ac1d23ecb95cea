using Microsoft.Extensions.Hosting;

namespace ZentaRo.Services
{
    /// <summary>
    /// The program as a whole (one for every tab): Exit stops the host, which ends the process.
    /// </summary>
    public class AppService
    {
        private readonly IHostApplicationLifetime _lifetime;

        public AppService(IHostApplicationLifetime lifetime)
        {
            _lifetime = lifetime;
        }

        public void Exit()
        {
            _lifetime.StopApplication();
        }
    }
}
