/*
 * Adds a message bus to the read-only configuration manager and leaves updating and replacing the
 * configuration to subclasses. It also hands out subscriptions that watch chosen values of the
 * configuration.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using Serilog;

namespace ZenriDex.Core.Settings
{
    public abstract class ConfigurationManagerBase : ReadonlyConfigurationManager, IConfigurationManager
    {
        protected ConfigurationManagerBase(IMessageBus bus, IConfigurationStore store, DefaultConfiguration defaultConfigurationBuilder, ILogger logger, ApplicationPart part)
            : base(store, defaultConfigurationBuilder, logger, part)
        {
            Bus = bus;
        }

        protected IMessageBus Bus { get; }

        public abstract System.Threading.Tasks.Task UpdateConfiguration(System.Action<Configuration> updater);

        public abstract System.Threading.Tasks.Task SetConfiguration(Configuration configuration);

        /// <summary>
        /// Each call makes a new ConfigurationSubscription that registers itself on Bus. The
        /// selectors pick the values whose change raises its Changed event.
        /// </summary>
        public IConfigurationSubscription SubscribeTo(params System.Func<Configuration, object>[] selectors)
        {
            return new ConfigurationSubscription(Bus, this, selectors);
        }
    }
}
