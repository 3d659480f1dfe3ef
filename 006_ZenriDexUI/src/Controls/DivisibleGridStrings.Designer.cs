using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZenriDex.UI.Controls
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class DivisibleGridStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal DivisibleGridStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ZenriDex.UI.Controls.DivisibleGridStrings",
                        typeof(DivisibleGridStrings).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string NoticeMoveHeader => ResourceManager.GetString("NoticeMoveHeader", resourceCulture);

        public static string NoticeMoveText => ResourceManager.GetString("NoticeMoveText", resourceCulture);

        public static string Scaling => ResourceManager.GetString("Scaling", resourceCulture);
    }
}
