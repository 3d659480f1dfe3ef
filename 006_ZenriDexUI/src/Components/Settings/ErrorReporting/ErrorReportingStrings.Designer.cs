using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Components.Settings.ErrorReporting
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class ErrorReportingStrings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ErrorReportingStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ZenriDex.UI.Components.Settings.ErrorReporting.ErrorReportingStrings", typeof(ErrorReportingStrings).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string AnonymityLevel => GetString(nameof(AnonymityLevel));
        public static string Anonymous => GetString(nameof(Anonymous));
        public static string AnonymousExplanation => GetString(nameof(AnonymousExplanation));
        public static string DisplayName => GetString(nameof(DisplayName));
        public static string Explanation => GetString(nameof(Explanation));
        public static string HandlingExplanation => GetString(nameof(HandlingExplanation));
        public static string License => GetString(nameof(License));
        public static string LicenseExplanation => GetString(nameof(LicenseExplanation));
        public static string MachineIdentifier => GetString(nameof(MachineIdentifier));
        public static string MachineIdentifierExplanation => GetString(nameof(MachineIdentifierExplanation));
        public static string Off => GetString(nameof(Off));
        public static string On => GetString(nameof(On));
        public static string PointCallStack => GetString(nameof(PointCallStack));
        public static string PointMachineName => GetString(nameof(PointMachineName));
        public static string PointVersion => GetString(nameof(PointVersion));

        private static string GetString(string name) => ResourceManager.GetString(name, resourceCulture);
    }
}
