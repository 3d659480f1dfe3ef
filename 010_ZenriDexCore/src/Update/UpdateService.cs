using System.Threading.Tasks;
using NuGet;
using Squirrel;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Update
{
    /// <summary>
    /// The installed version, as Squirrel's install layout tells it; a program that was not
    /// installed by Squirrel (a plain build) has its updates unmanaged. The state goes on the bus.
    /// </summary>
    public class UpdateService : IUpdateService, IAsyncInitializerService, IHandleMessage<CheckForUpdateMessage>
    {
        private readonly IMessageBus _bus;
        private readonly Serilog.ILogger _logger;
        private SemanticVersion _installedVersion;

        public UpdateService(IMessageBus bus, Serilog.ILogger logger)
        {
            _bus = bus;
            _logger = logger;
            _bus.Subscribe(this);
        }

        public string CurrentVersionString => _installedVersion?.ToString() ?? GetType().Assembly.GetName().Version.ToString();

        public bool IsInstalledApp => _installedVersion != null;

        public Task InitializeAsync()
        {
            using (var manager = new UpdateManager(Constants.BaseUri.ToString()))
            {
                _installedVersion = manager.CurrentlyInstalledVersion();
            }

            _logger.Information("Version {Version}, updates {State}", CurrentVersionString, State);
            PublishState();
            return Task.CompletedTask;
        }

        /// <summary>
        /// A check answers with the state of the updates.
        /// </summary>
        public void HandleMessage(CheckForUpdateMessage message) => PublishState();

        private UpdateState State => IsInstalledApp ? UpdateState.Unchecked : UpdateState.Unmanaged;

        private void PublishState() => _bus.Publish(new UpdateStateMessage(State, CurrentVersionString));
    }
}
