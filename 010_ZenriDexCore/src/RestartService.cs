using System.Diagnostics;
using Serilog;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;

namespace ZenriDex.Core
{
    /// <summary>
    /// On a RestartMessage, starts a new core (elevated when the configuration says so), then ends
    /// this one with an ExitMessage; the new core waits for it to go.
    /// </summary>
    public class RestartService : IRestartService, IEventDrivenService, IHandleMessage<RestartMessage>
    {
        private readonly IMessageBus _bus;
        private readonly IConfigurationManager _configurationManager;
        private readonly IUserAccountControl _userAccountControl;
        private readonly ILogger _logger;

        public RestartService(IMessageBus bus, IConfigurationManager configurationManager, IUserAccountControl userAccountControl, ILogger logger)
        {
            _bus = bus;
            _configurationManager = configurationManager;
            _userAccountControl = userAccountControl;
            _logger = logger;
            _bus.Subscribe(this);
        }

        public bool TryRestart()
        {
            var startInfo = new ProcessStartInfo(Bootstrapper.ExecutablePath) { UseShellExecute = false };
            return _userAccountControl.TryRun(startInfo, _configurationManager.Configuration.Startup.RunElevated, out _);
        }

        public void HandleMessage(RestartMessage message)
        {
            _logger.Information("Restarting");
            if (TryRestart())
            {
                _bus.Publish(new ExitMessage());
            }
        }

        public void Dispose()
        {
        }
    }
}
