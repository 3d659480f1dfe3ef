/*
 * Owns the live Configuration: it writes changes to the store, keeps the in-memory copy in step
 * and publishes ConfigurationChangedMessage on the bus. Changes arrive three ways:
 * UpdateConfiguration with a delegate, SetConfiguration with a whole object, and
 * ChangeConfigurationRequest from the bus. Changes to the Default file that this class didn't
 * write come back through the store's ConfigurationChanged event. They are then deserialized into
 * Configuration and published.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using Newtonsoft.Json;
using Serilog;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    internal class CoreConfigurationManager : ConfigurationManagerBase, IHandleMessageAsync<ChangeConfigurationRequest>
    {
        /// <summary>
        /// Set before each write made by this class, so the store's change event for that write is
        /// skipped instead of reloading the file this class just wrote.
        /// </summary>
        private bool _ignoreNextStoreChange;

        public CoreConfigurationManager(IConfigurationStore store, IMessageBus bus, DefaultConfiguration defaultConfigurationBuilder, ILogger logger, ApplicationPart part) : base(bus, store, defaultConfigurationBuilder, logger, part)
        {
            Store.ConfigurationChanged += (sender, args) =>
            {
                // Only the Default file feeds this configuration. Changes to other files are
                // ignored here.
                if (args.File == ConfigurationFile.Default)
                {
                    // The flag is one-shot: the first Default change event after it is set clears
                    // it and is dropped.
                    if (_ignoreNextStoreChange)
                    {
                        _ignoreNextStoreChange = false;
                        return;
                    }

                    // Replaces the configuration entirely with the file's contents and publishes
                    // them without a request id.
                    Configuration = JsonConvert.DeserializeObject<Configuration>(args.Json);
                    Bus.Publish(new ConfigurationChangedMessage(Configuration));
                }
            };

            Bus.Subscribe<ChangeConfigurationRequest>(this);
        }

        public override async Task UpdateConfiguration(System.Action<Configuration> updater)
        {
            _ignoreNextStoreChange = true;

            // The updater works on a copy, so a failed write leaves Configuration as it was.
            var copy = ObjectCopier.Clone(Configuration);
            updater.Invoke(copy);

            // The store is written before Configuration is replaced, so if the write throws, both
            // the stored file and the in-memory configuration keep their old values.
            await Store.WriteConfiguration(ConfigurationFile.Default, JsonConvert.SerializeObject(copy, Formatting.Indented));
            Configuration = copy;
            Bus.Publish(new ConfigurationChangedMessage(copy));
        }

        public override async Task SetConfiguration(Configuration configuration)
        {
            // The given object is published as is.
            _ignoreNextStoreChange = true;
            await Store.WriteConfiguration(ConfigurationFile.Default, JsonConvert.SerializeObject(configuration, Formatting.Indented));
            Configuration = configuration;
            Bus.Publish(new ConfigurationChangedMessage(configuration));
        }

        public async Task HandleMessage(ChangeConfigurationRequest message)
        {
            _ignoreNextStoreChange = true;

            await Store.WriteConfiguration(ConfigurationFile.Default, JsonConvert.SerializeObject(message.Configuration, Formatting.Indented));
            // Assigned before the publish, so those who hear of the change read the new configuration.
            Configuration = message.Configuration;
            // The request's Id goes into InResponseTo, so the sender can match this broadcast to
            // its request.
            Bus.Publish(new ConfigurationChangedMessage(message.Configuration, message.Id));
        }
    }
}
