using MahApps.Metro.IconPacks;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// A page with an icon, which its menu item shows.
    /// </summary>
    public interface IHaveIcon
    {
        PackIconModernKind Icon { get; }
    }
}
