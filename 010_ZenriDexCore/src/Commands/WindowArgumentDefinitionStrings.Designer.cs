using System.Resources;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// The texts of WindowArgumentDefinition, from WindowArgumentDefinitionStrings.resx.
    /// </summary>
    internal static class WindowArgumentDefinitionStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.Core.Commands.WindowArgumentDefinitionStrings", typeof(WindowArgumentDefinitionStrings).Assembly));

        /// <summary>
        ///   Looks up a localized string similar to Active window.
        /// </summary>
        internal static string Current => ResourceManager.GetString(nameof(Current));
    }
}
