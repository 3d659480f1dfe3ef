using System.IO;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core
{
    /// <summary>
    /// Sets up the process's logger (Log.Logger): a log file per application part in the
    /// configuration folder.
    /// </summary>
    public static class LogSetup
    {
        /// <summary>
        /// The command line's form.
        /// </summary>
        public static void Setup(bool debug)
        {
            Setup(ApplicationPart.CommandLine, debug);
        }

        /// <param name="debug">Also log the Debug level.</param>
        public static void Setup(ApplicationPart part, bool debug)
        {
            var folder = new DefaultConfigurationLocation(Logger.None).Folder;
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Is(debug ? LogEventLevel.Debug : LogEventLevel.Information)
                .WriteTo.File(Path.Combine(folder, "Logs", $"{part}.log"))
                .CreateLogger();
        }
    }
}
