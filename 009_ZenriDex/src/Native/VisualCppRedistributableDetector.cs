using Microsoft.Win32;
using System;

namespace ZenriDex.Native
{
    public static class VisualCppRedistributableDetector
    {
        public static bool Has64BitRedistributable()
        {
            //if we're on 32-bit anyway...
            if (!Environment.Is64BitOperatingSystem)
                return true;

            return CheckRegistryKeyVersion(@"Software\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "Version", new Version(12, 0));
        }

        public static bool Has32BitRedistributable()
        {
            return CheckRegistryKeyVersion(@"Software\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "Version", new Version(12, 0));
        }

        private static bool CheckRegistryKeyVersion(string keyPath, string valueName, Version minimumVersion)
        {
            try
            {
                // A missing key yields null, and the dereference below throws, which is caught as
                // not installed.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree);
                Version actualVersion = new Version((string)key.GetValue(valueName));
                // Strictly greater, so a stored version exactly equal to the minimum, such as
                // "12.0", returns false.
                return actualVersion.CompareTo(minimumVersion) > 0;
            }
            catch (Exception)
            {
                // A missing key, a non-string value or an unparsable version string all end here.
                return false;
            }
        }
    }
}
