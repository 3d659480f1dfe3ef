namespace ZenriDex.Core.Commands.License
{
    /// <summary>
    /// The strings of the command license:status, in the resources its CommandDefinition names.
    /// </summary>
    internal static class StatusCommandStrings
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("ZenriDex.Core.Commands.license.statusCommandStrings", typeof(StatusCommandStrings).Assembly);

        internal static string ResponseStringSuccess => ResourceManager.GetString(nameof(ResponseStringSuccess));

        internal static string ResponseStringFailure => ResourceManager.GetString(nameof(ResponseStringFailure));
    }
}
