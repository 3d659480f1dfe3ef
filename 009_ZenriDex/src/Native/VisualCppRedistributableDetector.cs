/*
 * Reports whether a version 12.0 or later is recorded under a fixed HKEY_LOCAL_MACHINE key,
 * checked separately in the 64-bit and 32-bit registry views. Both public checks call one helper,
 * which opens the key read-only, parses its Version string and compares it with the minimum.
 */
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

            return CheckRegistryKeyVersion(@"Software\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "Version", new Version(12, 0), RegistryView.Registry64);
        }

        public static bool Has32BitRedistributable()
        {
            return CheckRegistryKeyVersion(@"Software\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "Version", new Version(12, 0), RegistryView.Registry32);
        }

        private static bool CheckRegistryKeyVersion(string keyPath, string valueName, Version minimumVersion, RegistryView view)
        {
            try
            {
                // OpenSubKey yields null for a missing key, so the following GetValue throws and
                // the catch turns that into false.
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    Version actualVersion = new Version((string)key.GetValue(valueName));
                    // A stored version equal to the minimum, such as "12.0", meets it.
                    return actualVersion.CompareTo(minimumVersion) >= 0;
                }
            }
            catch (Exception)
            {
                // A missing key or value, an unparsable string or denied access all give false.
                return false;
            }
        }
    }
}
