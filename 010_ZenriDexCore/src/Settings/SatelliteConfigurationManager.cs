using System;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// The configuration as a process other than Core sees it: read from the file at start, then
    /// kept current by Core's announcements. Changes are asked of Core over the bus.
    /// </summary>
    internal class SatelliteConfigurationManager : ConfigurationManagerBase, IHandleMessage<ConfigurationChangedMessage>
    {
        public SatelliteConfigurationManager(IConfigurationStore store, IMessageBus bus, DefaultConfiguration defaultConfigurationBuilder, ILogger logger, ApplicationPart part) : base(bus, store, defaultConfigurationBuilder, logger, part)
        {
            Bus.Subscribe<ConfigurationChangedMessage>(this);
        }

        public void HandleMessage(ConfigurationChangedMessage message)
        {
            Configuration = message.Configuration;
        }

        public override Task UpdateConfiguration(Action<Configuration> updater)
        {
            var copy = ObjectCopier.Clone(Configuration);
            updater.Invoke(copy);
            return SetConfiguration(copy);
        }

        /// <summary>
        /// Completes when Core has written the configuration and announced it.
        /// </summary>
        public override async Task SetConfiguration(Configuration configuration)
        {
            await Bus.RequestOne<ChangeConfigurationRequest, ConfigurationChangedMessage>(new ChangeConfigurationRequest(configuration));
        }
    }
}
