/*
 * Reads the localized texts of MonitorArgumentDefinition from this assembly's embedded resources,
 * in the current UI culture.
 */
namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// The strings of MonitorArgumentDefinition.
    /// </summary>
    internal static class MonitorArgumentDefinitionStrings
    {
        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("ZenriDex.Core.Commands.MonitorArgumentDefinitionStrings", typeof(MonitorArgumentDefinitionStrings).Assembly);

        /// <summary>
        /// A key missing from the resources returns null.
        /// </summary>
        internal static string MonitorAll => ResourceManager.GetString(nameof(MonitorAll));

        internal static string Current => ResourceManager.GetString(nameof(Current));
    }
}
