/*
 * Keeps the hook's transparent-while-moving option in line with
 * Behavior.TransparentWindowsWhenMoving. The value is pushed once at initialisation and again each
 * time that setting changes.
 */
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Settings;

namespace ZenriDex.Companion.Hook
{
    internal class HookWindowTransparencyController : IAsyncInitializerService
    {
        private readonly IHookMethods _hookMethods;
        private readonly IConfigurationManager _configurationManager;
        private readonly ILogger _logger;

        public HookWindowTransparencyController(IHookMethods hookMethods, IConfigurationManager configurationManager, ILogger logger)
        {
            _hookMethods = hookMethods;
            _configurationManager = configurationManager;
            _logger = logger;

            _configurationManager.SubscribeTo(c => c.Behavior.TransparentWindowsWhenMoving).Changed += (sender, args) => Update();
        }

        public Task InitializeAsync()
        {
            Update();
            return Task.CompletedTask;
        }

        private void Update()
        {
            // Reads the live configuration, so a push that comes late still sends the current
            // value.
            var enabled = _configurationManager.Configuration.Behavior.TransparentWindowsWhenMoving;
            _hookMethods.SetTransparentWindows(enabled);
            _logger.Debug("Notified hook of transparent windows when moving setting. Value: {Enabled}", enabled);
        }
    }
}
