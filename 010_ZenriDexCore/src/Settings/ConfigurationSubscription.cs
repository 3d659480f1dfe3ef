/*
 * Listens for ConfigurationChangedMessage on the bus and raises Changed when any selected value
 * differs from the last configuration it saw. The first message always raises Changed because
 * there is nothing to compare against. After each message, the new configuration becomes the
 * baseline.
 */
using System;
using ZenriDex.Core.Communication;
using Serilog;

namespace ZenriDex.Core.Settings
{
    public class ConfigurationSubscription : IConfigurationSubscription, IHandleMessage<ConfigurationChangedMessage>
    {
        private readonly Func<Configuration, object>[] _selectors;
        /// <summary>
        /// Last configuration received. It stays null until the first message arrives.
        /// </summary>
        private Configuration _activeConfiguration;

        public ConfigurationSubscription(IMessageBus bus, IConfigurationManager configurationManager, Func<Configuration, object>[] selectors)
        {
            _selectors = selectors;
            Bus = bus;
            ConfigurationManager = configurationManager;

            // With a null bus no messages arrive, so Changed never fires.
            if (bus != null)
            {
                Bus.Subscribe<ConfigurationChangedMessage>(this);
            }
        }

        public event EventHandler Changed;

        protected IMessageBus Bus { get; }

        protected IConfigurationManager ConfigurationManager { get; }

        public void HandleMessage(ConfigurationChangedMessage message)
        {
            if (HasChanges(message.Configuration))
            {
                Changed?.Invoke(this, new EventArgs());
            }

            // Updated only after the comparison, so HasChanges compares against the previous
            // configuration.
            _activeConfiguration = message.Configuration;
        }

        private bool HasChanges(Configuration newConfiguration)
        {
            if (_activeConfiguration == null)
            {
                return true;
            }

            foreach (var selector in _selectors)
            {
                var before = selector(_activeConfiguration);
                var now = selector(newConfiguration);

                // Equals treats two nulls as equal and compares boxed values by value, so two
                // boxed 3s count as unchanged. Reference types that don't override Equals compare
                // by reference.
                if (!Equals(before, now))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
