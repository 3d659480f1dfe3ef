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

        /// <summary>
        /// The level of the process's log, which the configuration may change later.
        /// </summary>
        public static LoggingLevelSwitch Level { get; } = new LoggingLevelSwitch();

        /// <param name="debug">Also log the Debug level.</param>
        public static void Setup(ApplicationPart part, bool debug)
        {
            var folder = new DefaultConfigurationLocation(Logger.None).Folder;
            Level.MinimumLevel = debug ? LogEventLevel.Debug : LogEventLevel.Information;
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(Level)
                .WriteTo.File(Path.Combine(folder, "Logs", $"{part}.log"))
                .CreateLogger();
        }
    }
}
