using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.Language
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class LanguageStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal LanguageStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.Language.LanguageStrings", typeof(LanguageStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string DisplayName => GetString(nameof(DisplayName));
        public static string Explanation => GetString(nameof(Explanation));
        public static string HelpButton => GetString(nameof(HelpButton));
        public static string HelpHeader => GetString(nameof(HelpHeader));
        public static string HelpText => GetString(nameof(HelpText));
        public static string Language => GetString(nameof(Language));
        public static string RestartButton => GetString(nameof(RestartButton));
        public static string RestartWarning => GetString(nameof(RestartWarning));
        public static string SystemDefaultLanguage => GetString(nameof(SystemDefaultLanguage));

        private static string GetString(string name) => ResourceManager.GetString(name, resourceCulture);
    }
}
