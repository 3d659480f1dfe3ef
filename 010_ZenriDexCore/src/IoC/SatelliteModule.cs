/*
 * Registers satellite services in a Caliburn.Micro SimpleContainer: the configuration module for
 * SatelliteConfigurationManager, a singleton monitor configuration manager, a ReregisterAs call
 * pairing IAsyncInitializerService with it, then SharedModule.
 */
using Caliburn.Micro;
using ZenriDex.Core.Events;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.IoC
{
    public class SatelliteModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            container.Use<ConfigurationModule<SatelliteConfigurationManager>>();
            container.Singleton<IMonitorConfigurationManager, SatelliteMonitorConfigurationManager>();
            container.ReregisterAs<IAsyncInitializerService, IMonitorConfigurationManager>();
            container.Use<SharedModule>();
        }
    }
}
