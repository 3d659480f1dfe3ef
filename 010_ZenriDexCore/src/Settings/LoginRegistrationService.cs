/*
 * Keeps the ZenriDex value under the current user's Run key in step with Startup.StartOnLogon.
 * InitializeAsync applies the setting once, then again each time it changes.
 */
using System.Threading.Tasks;
using Microsoft.Win32;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Starts ZenriDex on logon as Startup.StartOnLogon says: a value in the current user's Run
    /// key, kept in step with the setting.
    /// </summary>
    public class LoginRegistrationService : ILoginRegistrationService
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string ValueName = "ZenriDex";
        private readonly IConfigurationManager _configurationManager;

        public LoginRegistrationService(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public Task InitializeAsync()
        {
            Apply();
            // Apply runs once before subscribing, so the registry matches the setting even if the
            // setting never changes.
            _configurationManager.SubscribeTo(c => c.Startup.StartOnLogon).Changed += (sender, args) => Apply();
            return Task.CompletedTask;
        }

        public void Register()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The path is quoted so that a path containing spaces is read as one program.
                key.SetValue(ValueName, $"\"{Bootstrapper.ExecutablePath}\"");
            }
        }

        public void DeleteTask()
        {
            // OpenSubKey returns null when the key does not exist, hence the ?. below. Passing
            // false to DeleteValue makes a missing value no error.
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey, true))
            {
                key?.DeleteValue(ValueName, false);
            }
        }

        private void Apply()
        {
            if (_configurationManager.Configuration.Startup.StartOnLogon)
            {
                Register();
            }
            else
            {
                DeleteTask();
            }
        }
    }
}
