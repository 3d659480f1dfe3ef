/*
 * Event data holding a configuration file's raw JSON and which file changed.
 */
using System;

namespace ZenriDex.Core.Settings
{
    public class ConfigurationChangedEventArgs : EventArgs
    {
        public ConfigurationChangedEventArgs(string json, ConfigurationFile file)
        {
            Json = json;
            File = file;
        }

        public string Json { get; }

        public ConfigurationFile File { get; }
    }
}
