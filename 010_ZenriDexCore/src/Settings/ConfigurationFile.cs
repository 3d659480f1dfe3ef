/*
 * Identifies a configuration file by value, so the default file and each monitor's file can serve
 * as dictionary keys. Two instances are equal when their type and name match.
 */
using System;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Names one configuration file: the default one, or a monitor's by its identifier.
    /// </summary>
    public sealed class ConfigurationFile : IEquatable<ConfigurationFile>
    {
        public static readonly ConfigurationFile Default = new ConfigurationFile(ConfigurationFileType.Default, null);

        public ConfigurationFile(ConfigurationFileType type, string name)
        {
            Type = type;
            Name = name;
        }

        public ConfigurationFileType Type { get; }

        public string Name { get; }

        public static ConfigurationFile ForMonitor(string identifier) => new ConfigurationFile(ConfigurationFileType.Monitor, identifier);

        public bool Equals(ConfigurationFile other) => !(other is null) && Type == other.Type && Name == other.Name;

        public override bool Equals(object obj) => Equals(obj as ConfigurationFile);

        /// <summary>
        /// Name may be null, as it is for Default, and then contributes 0 to the hash.
        /// </summary>
        public override int GetHashCode() => ((int)Type * 397) ^ (Name?.GetHashCode() ?? 0);

        /// <summary>
        /// A null left side equals only a null right side. Otherwise Equals decides, which is false
        /// for a null right side.
        /// </summary>
        public static bool operator ==(ConfigurationFile left, ConfigurationFile right) => left?.Equals(right) ?? right is null;

        public static bool operator !=(ConfigurationFile left, ConfigurationFile right) => !(left == right);
    }
}
