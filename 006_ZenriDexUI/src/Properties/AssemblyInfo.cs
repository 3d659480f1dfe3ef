using System.Runtime.CompilerServices;
using System.Windows;

// The templates of the UI's own controls are in Themes/Generic.xaml, for every system theme.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: InternalsVisibleTo("ZenriDex.Tests")]
