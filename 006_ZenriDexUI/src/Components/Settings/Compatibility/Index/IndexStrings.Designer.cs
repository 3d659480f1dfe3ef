using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.Compatibility.Index
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class IndexStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal IndexStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.Compatibility.Index.IndexStrings", typeof(IndexStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string CheckForUpdates => GetString(nameof(CheckForUpdates));
        public static string DisableWorkarounds => GetString(nameof(DisableWorkarounds));
        public static string DisableWorkaroundsDescription => GetString(nameof(DisableWorkaroundsDescription));
        public static string DisableWorkaroundsWarning1 => GetString(nameof(DisableWorkaroundsWarning1));
        public static string DisableWorkaroundsWarning2 => GetString(nameof(DisableWorkaroundsWarning2));
        public static string DisplayName => GetString(nameof(DisplayName));
        public static string LastUpdated => GetString(nameof(LastUpdated));
        public static string ShimDisabled => GetString(nameof(ShimDisabled));

        private static string GetString(string name) => ResourceManager.GetString(name, resourceCulture);
    }
}
