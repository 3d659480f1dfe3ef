/*
 * Reads and writes configuration files as raw text, lists the known files, and raises
 * ConfigurationChanged to report changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    public interface IConfigurationStore
    {
        event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        Task<string> ReadConfiguration(ConfigurationFile file);

        Task WriteConfiguration(ConfigurationFile file, string json);

        IEnumerable<ConfigurationFile> GetConfigurationFiles();
    }
}
