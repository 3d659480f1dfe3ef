// Stand-in for WPF's PresentationFramework, which Mono does not have, for the tests alone: ZenriDex.UI
// carries WPF's ThemeInfo attribute, and Mono loads an assembly's attributes' types whenever one of
// them is asked for (a ResourceManager asks for NeutralResourcesLanguage), so the UI's strings load
// under Mono only with this attribute's type at hand. The program itself runs on the real WPF.
using System;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
        }
    }
}
