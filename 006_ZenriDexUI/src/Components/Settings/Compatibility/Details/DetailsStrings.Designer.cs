using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.Compatibility.Details
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class DetailsStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DetailsStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.Compatibility.Details.DetailsStrings", typeof(DetailsStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string AffectedDragToMaximize => ResourceManager.GetString(nameof(AffectedDragToMaximize), resourceCulture);
        public static string AffectedEmulatesMaximize => ResourceManager.GetString(nameof(AffectedEmulatesMaximize), resourceCulture);
        public static string AffectedIgnore => ResourceManager.GetString(nameof(AffectedIgnore), resourceCulture);
        public static string AffectedSnapToEdge => ResourceManager.GetString(nameof(AffectedSnapToEdge), resourceCulture);
        public static string AffectedTransparency => ResourceManager.GetString(nameof(AffectedTransparency), resourceCulture);
    }
}
