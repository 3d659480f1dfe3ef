using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Helpers.Dialogs
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class DialogStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DialogStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Helpers.Dialogs.DialogStrings", typeof(DialogStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string Cancel => ResourceManager.GetString(nameof(Cancel), resourceCulture);
        public static string Confirm => ResourceManager.GetString(nameof(Confirm), resourceCulture);
    }
}
