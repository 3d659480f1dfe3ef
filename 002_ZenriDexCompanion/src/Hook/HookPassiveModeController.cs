/*
 * Keeps the hook's passive mode in line with the Behavior.PassiveMode setting. The value is pushed
 * once at initialisation and again each time the configuration subscription reports a change.
 */
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Settings;

namespace ZenriDex.Companion.Hook
{
    internal class HookPassiveModeController : IAsyncInitializerService
    {
        private readonly IHookMethods _hookMethods;
        private readonly IConfigurationManager _configurationManager;
        private readonly ILogger _logger;

        public HookPassiveModeController(IHookMethods hookMethods, IConfigurationManager configurationManager, ILogger logger)
        {
            _hookMethods = hookMethods;
            _configurationManager = configurationManager;
            _logger = logger;

            _configurationManager.SubscribeTo(c => c.Behavior.PassiveMode).Changed += (sender, args) => Update();
        }

        public Task InitializeAsync()
        {
            Update();
            return Task.CompletedTask;
        }

        private void Update()
        {
            // Reads the current configuration instead of event arguments, so each push sends the
            // latest value.
            var enabled = _configurationManager.Configuration.Behavior.PassiveMode;
            _hookMethods.SetPassiveMode(enabled);
            _logger.Debug("Notified hook of change to passive mode. Value: {Enabled}", enabled);
        }
    }
}
