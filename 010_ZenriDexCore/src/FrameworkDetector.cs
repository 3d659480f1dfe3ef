/*
 * Finds the newest installed .NET Framework version by reading the registry. It first maps the
 * numeric Release value under the v4 Full key to a version through a table ordered newest first;
 * if nothing matches, it collects Version values from each NDP subkey whose name starts with v and
 * returns the highest, and otherwise falls back to the running runtime's version.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ZenriDex.Core
{
    public static class FrameworkDetector
    {
        private class ReleaseVersion
        {
            public ReleaseVersion(int releaseKey, Version version)
            {
                ReleaseKey = releaseKey;
                Version = version;
            }

            public int ReleaseKey { get; private set; }
            public Version Version { get; private set; }
        }

        /// <summary>
        /// Ordered newest first because the lookup returns the first entry at or below the
        /// installed value; for example, 461000 skips 461808 and 461308 and returns 4.7.
        /// </summary>
        private static readonly IList<ReleaseVersion> Versions = new List<ReleaseVersion>
        {
            new ReleaseVersion(461808, new Version(4, 7, 2)),
            new ReleaseVersion(461308, new Version(4, 7, 1)),
            new ReleaseVersion(460798, new Version(4, 7)),
            new ReleaseVersion(394802, new Version(4, 6, 2)),
            new ReleaseVersion(394254, new Version(4, 6, 1)),
            new ReleaseVersion(393295, new Version(4, 6)),
            new ReleaseVersion(379893, new Version(4, 5, 2)),
            new ReleaseVersion(378675, new Version(4, 5, 1)),
            new ReleaseVersion(378389, new Version(4, 5)),
        };

        public static Version GetLatestInstalled()
        {
            using (var ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                // A missing Release value becomes 0 through Convert.ToInt32(null), so no table
                // entry matches and the subkey scan runs.
                var releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
                foreach (var version in Versions)
                {
                    if (version.ReleaseKey <= releaseKey)
                    {
                        return version.Version;
                    }
                }
            }

            using (var ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                var versions = new List<Version>();
                foreach (var versionKeyName in ndpKey.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey currentKey = ndpKey.OpenSubKey(versionKeyName);
                        string name = (string)currentKey.GetValue("Version", "");
                        if (name != "")
                        {
                            versions.Add(new Version(name));
                        }
                        else
                        {
                            // A version key with no Version value of its own is searched one level
                            // deeper, taking the Version value of each child key that has one.
                            foreach (string subKeyName in currentKey.GetSubKeyNames())
                            {
                                RegistryKey subKey = currentKey.OpenSubKey(subKeyName);
                                name = (string)subKey.GetValue("Version", "");
                                if (name != "")
                                {
                                    versions.Add(new Version(name));
                                }
                            }
                        }
                    }
                }
                // Version compares major, minor, build and revision in turn, so sorting and then
                // reversing puts the highest version first.
                versions.Sort();
                versions.Reverse();
                if (versions.Count > 0)
                {
                    return versions[0];
                }
            }

            // Reached only when the registry yields no version; Environment.Version reports the
            // common language runtime version, not the Framework product version.
            return Environment.Version;
        }
    }
}
