using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using Serilog;
using ZenriDex.Core.UAC;

namespace ZenriDex.Core
{
    /// <summary>
    /// Removes the older ZenriDex that Windows Installer installed (its product among the
    /// machine's uninstall entries), which would otherwise run beside this one.
    /// </summary>
    public class LegacyUninstaller : ILegacyUninstaller
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private readonly IUserAccountControl _userAccountControl;
        private readonly ILogger _logger;

        public LegacyUninstaller(IUserAccountControl userAccountControl, ILogger logger)
        {
            _userAccountControl = userAccountControl;
            _logger = logger;
        }

        public bool IsLegacyInstalled() => FindProductCode() != null;

        /// <summary>
        /// msiexec needs elevation to remove a product installed for the machine.
        /// </summary>
        public async Task<UninstallResult> Uninstall()
        {
            var productCode = FindProductCode();
            if (productCode == null)
            {
                return UninstallResult.Success;
            }

            if (!_userAccountControl.TryRun(new ProcessStartInfo("msiexec", $"/x {productCode} /qn"), true, out var process))
            {
                return UninstallResult.ElevationFailure;
            }

            await Task.Run(() => process.WaitForExit());
            return process.ExitCode == 0 ? UninstallResult.Success : UninstallResult.UnknownFailure;
        }

        /// <summary>
        /// Uninstalls where the older version is found, and notes the outcome in the log.
        /// </summary>
        public async Task UninstallAndAnnotate()
        {
            if (IsLegacyInstalled())
            {
                _logger.Information("Uninstalling the older version of ZenriDex");
                _logger.Information("Uninstalling the older version ended with {Result}", await Uninstall());
            }
        }

        private static string FindProductCode()
        {
            using (var uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                return uninstall?.GetSubKeyNames().FirstOrDefault(name =>
                {
                    using (var product = uninstall.OpenSubKey(name))
                    {
                        return (product?.GetValue("DisplayName") as string) == "ZenriDex" && product.GetValue("WindowsInstaller") is int msi && msi == 1;
                    }
                });
            }
        }
    }
}
