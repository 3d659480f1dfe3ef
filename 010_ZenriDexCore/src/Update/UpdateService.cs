using System;
using System.Linq;
using System.Threading.Tasks;
using NuGet;
using Squirrel;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Update
{
    /// <summary>
    /// The installed version, as Squirrel's install layout tells it; a program that was not
    /// installed by Squirrel (a plain build) has its updates unmanaged. An installed one checks the
    /// release feed when asked, and once at its start when updates are enabled: a newer release is
    /// downloaded and applied, ready to run at the next start. The state goes on the bus.
    /// </summary>
    public class UpdateService : IUpdateService, IAsyncInitializerService, IHandleMessage<CheckForUpdateMessage>
    {
        private readonly IMessageBus _bus;
        private readonly IConfigurationManager _configurationManager;
        private readonly Serilog.ILogger _logger;
        private SemanticVersion _installedVersion;

        public UpdateService(IMessageBus bus, IConfigurationManager configurationManager, Serilog.ILogger logger)
        {
            _bus = bus;
            _configurationManager = configurationManager;
            _logger = logger;
            _bus.Subscribe(this);
        }

        public string CurrentVersionString => _installedVersion?.ToString() ?? GetType().Assembly.GetName().Version.ToString();

        public bool IsInstalledApp => _installedVersion != null;

        /// <summary>
        /// The release feed: the UpdateFeed setting of ZenriDex.exe.config (an address or a folder),
        /// else ZenriDex's site.
        /// </summary>
        private static string Feed
        {
            get
            {
                var feed = System.Configuration.ConfigurationManager.AppSettings["UpdateFeed"];
                return string.IsNullOrEmpty(feed) ? Constants.BaseUri.ToString() : feed;
            }
        }

        public Task InitializeAsync()
        {
            using (var manager = new UpdateManager(Feed))
            {
                _installedVersion = manager.CurrentlyInstalledVersion();
            }

            PublishState(IsInstalledApp ? UpdateState.Unchecked : UpdateState.Unmanaged, CurrentVersionString);
            // The check at the start goes out once the bus is connected, and comes back here.
            if (IsInstalledApp && _configurationManager.Configuration.Updates.Enabled)
                _bus.Publish(new CheckForUpdateMessage());
            return Task.CompletedTask;
        }

        /// <summary>
        /// A plain build answers with its state; an installed one checks the feed and, for a newer
        /// release, downloads and applies it.
        /// </summary>
        public async void HandleMessage(CheckForUpdateMessage message)
        {
            if (!IsInstalledApp)
            {
                PublishState(UpdateState.Unmanaged, CurrentVersionString);
                return;
            }

            try
            {
                PublishState(UpdateState.CheckingForUpdates, CurrentVersionString);
                using (var manager = new UpdateManager(Feed))
                {
                    var updates = await manager.CheckForUpdate();
                    var release = updates.ReleasesToApply.LastOrDefault();
                    if (release == null)
                    {
                        PublishState(UpdateState.NoUpdate, CurrentVersionString);
                        return;
                    }

                    var version = release.Version.ToString();
                    PublishState(UpdateState.UpdateAvailable, version);
                    PublishState(UpdateState.Downloading, version);
                    await manager.DownloadReleases(updates.ReleasesToApply);
                    PublishState(UpdateState.Installing, version);
                    await manager.ApplyReleases(updates);
                    PublishState(UpdateState.ReadyToRun, version);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Could not update from {Feed}", Feed);
                PublishState(UpdateState.Failed, CurrentVersionString);
            }
        }

        private void PublishState(UpdateState state, string version)
        {
            _logger.Information("Version {Version}, updates {State}", version, state);
            _bus.Publish(new UpdateStateMessage(state, version));
        }
    }
}
