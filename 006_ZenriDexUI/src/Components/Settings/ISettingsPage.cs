using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings
{
    /// <summary>
    /// A page of the settings window, shown in its menu by name and icon; its settings can be
    /// restored to their defaults.
    /// </summary>
    public interface ISettingsPage : IScreen, IHaveIcon, ICanRestoreDefaults
    {
        Symbol SymbolIcon { get; }
    }
}
