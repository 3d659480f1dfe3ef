using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Views
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class NotificationIconStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal NotificationIconStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Views.NotificationIconStrings", typeof(NotificationIconStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ChangeRegions => ResourceManager.GetString(nameof(ChangeRegions), resourceCulture);
        public static string Enabled => ResourceManager.GetString(nameof(Enabled), resourceCulture);
        public static string Exit => ResourceManager.GetString(nameof(Exit), resourceCulture);
        public static string Settings => ResourceManager.GetString(nameof(Settings), resourceCulture);
    }
}
