using System.Threading.Tasks;
using ZenriDex.Core.Native;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Maps monitors to their per-monitor configuration, resolving by identifier and ranking when
    /// several configurations match.
    /// </summary>
    public interface IMonitorConfigurationManager
    {
        /// <summary>
        /// Returns the user-configured identifier of the specified monitor.
        /// </summary>
        string GetIdentifier(Monitor monitor);

        /// <summary>
        /// Gets the configuration for the specified monitor.
        /// The passed identifier is not necessarily the one that is used to look up the configuration.
        /// The <paramref name="ranking"/> function, which takes priority into account, is then used to determine
        /// what to do when there are multiple matching configurations.
        /// </summary>
        PerMonitorConfiguration GetForMonitor(string preferredId, System.Func<MonitorIdentifiers, float> ranking);

        /// <summary>
        /// Applies the updater to the configuration stored under the given id; the returned task
        /// completes when the change is applied.
        /// </summary>
        Task UpdateConfiguration(string id, System.Action<PerMonitorConfiguration> updater);
    }
}
