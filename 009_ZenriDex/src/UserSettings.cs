using Caliburn.Micro;
using GarneNo.Rett;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Settings;

namespace ZenriDex
{
    /// <summary>
    /// The settings the installers set, kept where the core keeps them: automatic updates and start
    /// on logon in its configuration, the registration as its licence key in the configuration
    /// folder. An installer's host has no hub, so the core's own parts write the files here; a
    /// running core takes up the change of its configuration file.
    /// </summary>
    public class UserSettings
    {
        private readonly IConfigurationManager _configuration;
        private readonly ILoginRegistrationService _loginRegistration;
        private readonly ILicenseStorage _license;
        private string _storedSerial;

        private UserSettings()
        {
            var core = new SimpleContainer().Use<ServerModule>();
            _configuration = core.GetInstance<IConfigurationManager>();
            _configuration.InitializeAsync().Wait();
            _loginRegistration = core.GetInstance<ILoginRegistrationService>();
            _license = core.GetInstance<ILicenseStorage>();
            RegisteredSerial = _storedSerial = _license.Get().Result;
            AutomaticUpdates = _configuration.Configuration.Updates.Enabled;
        }

        /// <summary>
        /// The settings as they are stored now.
        /// </summary>
        public static UserSettings Instance => new UserSettings();

        /// <summary>
        /// Whom the serial is registered to, which the serial (a licence key) carries.
        /// </summary>
        public string RegisteredTo { get; set; }

        public string RegisteredSerial { get; set; }

        public bool AutomaticUpdates { get; set; }

        public static bool StartWithWindows
        {
            get => Instance._configuration.Configuration.Startup.StartOnLogon;
            set
            {
                var settings = Instance;
                settings._configuration.UpdateConfiguration(c => c.Startup.StartOnLogon = value).Wait();
                // The registration service registers or unregisters as the setting now says.
                settings._loginRegistration.InitializeAsync().Wait();
            }
        }

        public void Save()
        {
            _configuration.UpdateConfiguration(c => c.Updates.Enabled = AutomaticUpdates).Wait();
            if (RegisteredSerial != _storedSerial)
                _license.Set(_storedSerial = RegisteredSerial).Wait();
        }
    }
}
