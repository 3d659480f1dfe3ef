/*
 * Puts configuration values back to their defaults through the configuration manager. It can
 * restore one property, merge one property by a caller-supplied rule, or restore the whole
 * configuration.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    internal class ConfigurationResetter : IConfigurationResetter
    {
        private readonly Configuration _defaultConfiguration;
        private readonly IConfigurationManager _manager;

        public ConfigurationResetter(IConfigurationManager manager, DefaultConfiguration defaultConfiguration)
        {
            // The default configuration object is taken once, at construction, and used for every
            // reset.
            _defaultConfiguration = defaultConfiguration.Configuration;
            _manager = manager;
        }

        public async Task RestoreDefaults(Expression<System.Func<Configuration, object>> selector)
        {
            // The selector must resolve to a property of Configuration. The default value it reads
            // is written onto the configuration that the manager passes to the updater.
            var info = selector.GetPropertyInfo<Configuration, object>();

            await _manager.UpdateConfiguration(configuration => info.SetValue(configuration, selector.Compile().Invoke(_defaultConfiguration)));
        }

        public async Task RestoreDefaults<T>(Expression<System.Func<Configuration, T>> selector, CustomConfigurationResetAction<T> changer)
        {
            var propertyInfo = selector.GetPropertyInfo<Configuration, T>();

            // The changer receives the default value first and the current value second, and its
            // result is stored in the property.
            await _manager.UpdateConfiguration(configuration => propertyInfo.SetValue(
                configuration,
                changer.Invoke(
                    selector.Compile().Invoke(_defaultConfiguration),
                    selector.Compile().Invoke(configuration)
                )));
        }

        public async Task RestoreDefaults()
        {
            // Replaces the whole configuration in one write instead of property by property.
            await _manager.SetConfiguration(_defaultConfiguration);
        }
    }
}
