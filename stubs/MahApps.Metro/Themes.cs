// Stand-in for MahApps.Metro, which NuGet does not serve here: its Themes namespace. ZenriDex only
// names it in an xmlns of TriggerView.xaml, which the XAML compiler turns into a C# using, so the
// namespace has to exist; nothing of it is used.
namespace MahApps.Metro.Themes
{
    public static class ThemesNamespace
    {
    }
}
