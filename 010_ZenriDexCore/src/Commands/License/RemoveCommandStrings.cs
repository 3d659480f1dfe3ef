namespace ZenriDex.Core.Commands.License
{
    /// <summary>
    /// The strings of the command license:remove, in the resources its CommandDefinition names.
    /// </summary>
    internal static class RemoveCommandStrings
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("ZenriDex.Core.Commands.license.removeCommandStrings", typeof(RemoveCommandStrings).Assembly);

        internal static string ResponseString => ResourceManager.GetString(nameof(ResponseString));
    }
}
