namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// The strings of WindowArgumentDefinition.
    /// </summary>
    internal static class WindowArgumentDefinitionStrings
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("ZenriDex.Core.Commands.WindowArgumentDefinitionStrings", typeof(WindowArgumentDefinitionStrings).Assembly);

        internal static string Current => ResourceManager.GetString(nameof(Current));
    }
}
