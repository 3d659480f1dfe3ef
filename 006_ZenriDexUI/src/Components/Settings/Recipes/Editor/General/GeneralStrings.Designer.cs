using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.General
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class GeneralStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal GeneralStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.Recipes.Editor.General.GeneralStrings", typeof(GeneralStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string Clone => ResourceManager.GetString(nameof(Clone), resourceCulture);
        public static string DisplayName => ResourceManager.GetString(nameof(DisplayName), resourceCulture);
        public static string Enabled => ResourceManager.GetString(nameof(Enabled), resourceCulture);
        public static string Export => ResourceManager.GetString(nameof(Export), resourceCulture);
        public static string ExportDialogTitle => ResourceManager.GetString(nameof(ExportDialogTitle), resourceCulture);
        public static string Name => ResourceManager.GetString(nameof(Name), resourceCulture);
    }
}
