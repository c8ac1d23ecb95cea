/*
 * Forwards messages to Serilog's static Log; output goes wherever that global logger is
 * configured.
 */
using Serilog;

namespace ZentaRo.Utils
{
    public class LogsUtil
    {
        public static void Info(string msg)
        {
            Log.Information(msg);
        }

        public static void Error(string msg)
        {
            Log.Error(msg);
        }
    }
}
