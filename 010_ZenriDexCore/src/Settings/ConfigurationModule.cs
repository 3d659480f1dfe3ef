using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// The configuration, its file and its defaults, managed by T: CoreConfigurationManager in
    /// Core, SatelliteConfigurationManager elsewhere.
    /// </summary>
    public class ConfigurationModule<T> : IModule where T : IConfigurationManager
    {
        public void Register(SimpleContainer container)
        {
            container.Singleton<IConfigurationLocation, DefaultConfigurationLocation>();
            container.Singleton<IConfigurationStore, FileConfigurationStore>();

            // The defaults are initialized before the manager, which falls back on them.
            container.Singleton<DefaultConfiguration>();
            container.ReregisterAs<IAsyncInitializerService, DefaultConfiguration>();

            container.Singleton<IConfigurationManager, T>();
            container.ReregisterAs<IReadonlyConfigurationManager, IConfigurationManager>();
            container.ReregisterAs<IAsyncInitializerService, IConfigurationManager>();

            container.Singleton<IConfigurationResetter, ConfigurationResetter>();
        }
    }
}
