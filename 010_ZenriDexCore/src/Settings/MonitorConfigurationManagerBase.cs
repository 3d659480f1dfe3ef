using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Native;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// The per-monitor configurations, one monitor file each, named by the monitor's identifier.
    /// </summary>
    public abstract class MonitorConfigurationManagerBase : IMonitorConfigurationManager, IAsyncInitializerService
    {
        protected MonitorConfigurationManagerBase(IConfigurationStore store, IConfigurationManager configurationManager, IMessageBus bus)
        {
            Store = store;
            ConfigurationManager = configurationManager;
            Bus = bus;
        }

        protected IConfigurationStore Store { get; }

        protected IMessageBus Bus { get; }

        protected IConfigurationManager ConfigurationManager { get; }

        /// <summary>
        /// The configurations by identifier, as last read from the monitor files.
        /// </summary>
        protected IDictionary<string, PerMonitorConfiguration> Configurations { get; set; } = new Dictionary<string, PerMonitorConfiguration>();

        public async Task InitializeAsync()
        {
            var configurations = new Dictionary<string, PerMonitorConfiguration>();
            foreach (var file in Store.GetConfigurationFiles().Where(f => f.Type == ConfigurationFileType.Monitor))
            {
                configurations[file.Name] = JsonConvert.DeserializeObject<PerMonitorConfiguration>(await Store.ReadConfiguration(file));
            }

            Configurations = configurations;
        }

        public string GetIdentifier(Monitor monitor)
        {
            switch (ConfigurationManager.Configuration?.Monitor?.IdSelection)
            {
                case MonitorIdSelectionMethod.ByProperties:
                    return $"{monitor.FriendlyName} {monitor.Bounds.Width}x{monitor.Bounds.Height} {monitor.HorizontalDpi}dpi";
                case MonitorIdSelectionMethod.SerialNumber:
                    return monitor.SerialNumber;
                default:
                    return $"Monitor {monitor.Number}";
            }
        }

        /// <summary>
        /// The configuration stored under the preferred identifier; without one, the best ranked
        /// of the others that rank above zero; without any, a new one.
        /// </summary>
        public PerMonitorConfiguration GetForMonitor(string preferredId, Func<MonitorIdentifiers, float> ranking)
        {
            var configurations = Configurations;
            if (configurations.TryGetValue(preferredId, out var configuration))
            {
                return configuration;
            }

            return configurations.Values
                .Select(c => (Configuration: c, Rank: ranking(c.Identifiers ?? new MonitorIdentifiers())))
                .Where(c => c.Rank > 0)
                .OrderByDescending(c => c.Rank)
                .Select(c => c.Configuration)
                .FirstOrDefault() ?? new PerMonitorConfiguration();
        }

        public abstract Task UpdateConfiguration(string id, Action<PerMonitorConfiguration> updater);

        /// <summary>
        /// A changed copy of the configuration stored under the identifier, or of a new one.
        /// </summary>
        protected PerMonitorConfiguration Change(string id, Action<PerMonitorConfiguration> updater)
        {
            var configuration = Configurations.TryGetValue(id, out var existing) ? ObjectCopier.Clone(existing) : new PerMonitorConfiguration();
            updater.Invoke(configuration);
            return configuration;
        }
    }
}
