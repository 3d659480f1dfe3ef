using System;
using System.Threading.Tasks;
using ZenriDex.Core.Communication;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Asks Core to change a monitor's configuration, and reads the monitor files again whenever
    /// Core announces a change.
    /// </summary>
    internal class SatelliteMonitorConfigurationManager : MonitorConfigurationManagerBase, IHandleMessageAsync<ConfigurationChangedMessage>
    {
        public SatelliteMonitorConfigurationManager(IConfigurationStore store, IConfigurationManager configurationManager, IMessageBus bus) : base(store, configurationManager, bus)
        {
            Bus.Subscribe<ConfigurationChangedMessage>(this);
        }

        public Task HandleMessage(ConfigurationChangedMessage message) => InitializeAsync();

        public override async Task UpdateConfiguration(string id, Action<PerMonitorConfiguration> updater)
        {
            await Bus.RequestOne<ChangeMonitorConfigurationRequest, ConfigurationChangedMessage>(new ChangeMonitorConfigurationRequest(id, Change(id, updater)));
        }
    }
}
