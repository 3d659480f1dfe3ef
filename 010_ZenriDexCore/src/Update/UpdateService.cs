using System.Threading.Tasks;
using NuGet;
using Squirrel;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Update
{
    /// <summary>
    /// The installed version, as Squirrel's install layout tells it; a program that was not
    /// installed by Squirrel (a plain build) has its updates unmanaged.
    /// </summary>
    public class UpdateService : IUpdateService, IAsyncInitializerService
    {
        private readonly Serilog.ILogger _logger;
        private SemanticVersion _installedVersion;

        public UpdateService(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        public string CurrentVersionString => _installedVersion?.ToString() ?? GetType().Assembly.GetName().Version.ToString();

        public bool IsInstalledApp => _installedVersion != null;

        public Task InitializeAsync()
        {
            using (var manager = new UpdateManager(Constants.BaseUri.ToString()))
            {
                _installedVersion = manager.CurrentlyInstalledVersion();
            }

            _logger.Information("Version {Version}, updates {State}", CurrentVersionString, IsInstalledApp ? UpdateState.Unchecked : UpdateState.Unmanaged);
            return Task.CompletedTask;
        }
    }
}
