/*
 * Keeps LogSetup.Level in step with the configuration. InitializeAsync applies the configured
 * level once, then subscribes so that every change to ErrorReporting.LogLevel applies it again.
 * Both paths go through Apply, which reads the current configuration rather than the change's
 * arguments.
 */
using System.Threading.Tasks;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Logging
{
    /// <summary>
    /// Keeps the level of the process's log as the configuration's ErrorReporting.LogLevel says.
    /// </summary>
    public class LoggerSettingsService : IAsyncInitializerService
    {
        private readonly IConfigurationManager _configurationManager;

        public LoggerSettingsService(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public Task InitializeAsync()
        {
            Apply();
            // The first Apply runs before subscribing, so the level is right even if no change
            // ever fires.
            _configurationManager.SubscribeTo(c => c.ErrorReporting.LogLevel).Changed += (sender, args) => Apply();
            return Task.CompletedTask;
        }

        private void Apply()
        {
            LogSetup.Level.MinimumLevel = _configurationManager.Configuration.ErrorReporting.LogLevel;
        }
    }
}
