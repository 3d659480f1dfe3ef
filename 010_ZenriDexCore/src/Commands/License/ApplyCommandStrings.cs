namespace ZenriDex.Core.Commands.License
{
    /// <summary>
    /// The strings of the command license:apply, in the resources its CommandDefinition names.
    /// </summary>
    internal static class ApplyCommandStrings
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("ZenriDex.Core.Commands.license.applyCommandStrings", typeof(ApplyCommandStrings).Assembly);

        internal static string ResponseString => ResourceManager.GetString(nameof(ResponseString));
    }
}
