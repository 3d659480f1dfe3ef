using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZenriDex.Core.Communication;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Core owns the monitor files: it writes each change, its own or one asked for over the bus,
    /// and announces it with a ConfigurationChangedMessage so that every process reloads.
    /// </summary>
    internal class CoreMonitorConfigurationManager : MonitorConfigurationManagerBase, IHandleMessageAsync<ChangeMonitorConfigurationRequest>
    {
        public CoreMonitorConfigurationManager(IConfigurationStore store, IConfigurationManager configurationManager, IMessageBus bus) : base(store, configurationManager, bus)
        {
            Bus.Subscribe<ChangeMonitorConfigurationRequest>(this);
        }

        public override Task UpdateConfiguration(string id, Action<PerMonitorConfiguration> updater)
        {
            return Save(id, Change(id, updater), null);
        }

        public Task HandleMessage(ChangeMonitorConfigurationRequest message)
        {
            return Save(message.Identifier, message.Configuration, message.Id);
        }

        private async Task Save(string id, PerMonitorConfiguration configuration, Guid? request)
        {
            await Store.WriteConfiguration(ConfigurationFile.ForMonitor(id), JsonConvert.SerializeObject(configuration, Formatting.Indented));
            Configurations = new Dictionary<string, PerMonitorConfiguration>(Configurations) { [id] = configuration };
            Bus.Publish(new ConfigurationChangedMessage(ConfigurationManager.Configuration, request));
        }
    }
}
