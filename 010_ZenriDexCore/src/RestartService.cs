using System.Diagnostics;
using System.IO;
using Serilog;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;
using ZenriDex.Core.Update;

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

        /// <summary>
        /// Once an update is ready to run, the new version starts (as Squirrel's launcher starts the
        /// newest app-&lt;version&gt; folder beside this one's); otherwise this version again.
        /// </summary>
        public bool TryRestart()
        {
            var update = _bus.GetStateMessage<UpdateStateMessage>(UpdateStateMessage.KeyName);
            var path = update?.State == UpdateState.ReadyToRun
                ? Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Bootstrapper.ExecutablePath)), "app-" + update.Version, "ZenriDex.exe")
                : Bootstrapper.ExecutablePath;
            var startInfo = new ProcessStartInfo(path) { UseShellExecute = false };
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
