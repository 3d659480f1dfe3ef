namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// An immutable id-less configuration manager, suitable for third party plugins.
    /// </summary>
    public interface IReadonlyConfigurationManager : IAsyncInitializerService
    {
        /// <summary>
        /// Exposes the loaded configuration without any monitor id context.
        /// </summary>
        Configuration Configuration { get; }
        /// <summary>
        /// Indicates the configuration came from defaults rather than an existing settings file.
        /// </summary>
        bool InitializedFromDefaultConfiguration { get; }
    }
}
