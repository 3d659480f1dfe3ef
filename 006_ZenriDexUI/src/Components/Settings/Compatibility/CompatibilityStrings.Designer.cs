using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.Compatibility
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class CompatibilityStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal CompatibilityStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.Compatibility.CompatibilityStrings", typeof(CompatibilityStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string DisplayName => ResourceManager.GetString(nameof(DisplayName), resourceCulture);
    }
}
