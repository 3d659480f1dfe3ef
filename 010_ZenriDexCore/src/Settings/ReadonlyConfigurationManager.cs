using System.Threading.Tasks;
using Newtonsoft.Json;
using Serilog;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Loads the configuration from the default configuration file. Without one, the defaults
    /// are used, and Core, which owns the file, writes them.
    /// </summary>
    public class ReadonlyConfigurationManager : IReadonlyConfigurationManager
    {
        private readonly DefaultConfiguration _defaultConfiguration;
        private readonly ApplicationPart _part;

        public ReadonlyConfigurationManager(IConfigurationStore store, DefaultConfiguration defaultConfiguration, ILogger logger, ApplicationPart part)
        {
            Store = store;
            _defaultConfiguration = defaultConfiguration;
            Logger = logger;
            _part = part;
        }

        protected IConfigurationStore Store { get; }

        protected ILogger Logger { get; }

        public Configuration Configuration { get; protected set; }

        public bool InitializedFromDefaultConfiguration { get; private set; }

        public async Task InitializeAsync()
        {
            var json = await Store.ReadConfiguration(ConfigurationFile.Default);
            if (json != null)
            {
                // Defaults are used only when the store returns null; a file that is present but
                // cannot be parsed throws here.
                Configuration = JsonConvert.DeserializeObject<Configuration>(json);
                return;
            }

            Logger.Information("No configuration file found, using the default configuration");
            // This is set only on the path without a file, so it stays false whenever a file was
            // read.
            InitializedFromDefaultConfiguration = true;
            Configuration = ObjectCopier.Clone(_defaultConfiguration.Configuration);

            // Only Core writes the file. Other parts keep the defaults in memory and leave the
            // file to the part that owns it.
            if (_part == ApplicationPart.Core)
            {
                await Store.WriteConfiguration(ConfigurationFile.Default, JsonConvert.SerializeObject(Configuration, Formatting.Indented));
            }
        }
    }
}
