using Caliburn.Micro;
using ZenriDex.Core.Commands.UI;
using ZenriDex.UI.Components.Settings;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// Opens and closes the settings window and the region editor, on the UI thread; a window that
    /// is open is not opened twice.
    /// </summary>
    internal sealed class WindowController : IWindowController
    {
        private readonly IWindowManager _windowManager;
        private readonly SettingsViewModel _settings;
        private readonly SetRegionsWindowManager _regions;

        public WindowController(IWindowManager windowManager, SettingsViewModel settings, SetRegionsWindowManager regions)
        {
            _windowManager = windowManager;
            _settings = settings;
            _regions = regions;
        }

        public void Open(UIWindow window) => Execute.OnUIThread(() =>
        {
            if (window == UIWindow.Settings && !_settings.IsActive)
                _windowManager.ShowWindowAsync(_settings);
            if (window == UIWindow.ChangeRegions)
                _regions.Activate();
        });

        public void Close(UIWindow window) => Execute.OnUIThread(() =>
        {
            if (window == UIWindow.Settings)
                _settings.TryCloseAsync();
            if (window == UIWindow.ChangeRegions)
                _regions.Close();
        });
    }
}
