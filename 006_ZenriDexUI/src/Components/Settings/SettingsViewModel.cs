/*
 * Drives the settings window as a hamburger-menu conductor over the injected settings pages, with
 * back navigation and restore-defaults actions that act on whichever page is active. CanGoBack and
 * CanRestoreDefaultsForPage come from the active page's interfaces, so both are re-announced each
 * time a page is activated. Both restore actions show a confirmation dialog owned by this view
 * model before calling the resetter, either for the active page's configuration path or for
 * everything. Configure sizes the window and makes it topmost once loaded.
 */
using ZenriDex.UI.Helpers;
using ZenriDex.UI.Components.Dialogs.Confirm;
using ZenriDex.UI.Controls;
using ZenriDex.UI.Extensions;
using ZenriDex.UI.Helpers.Dialogs;
using ZenriDex.UI.ViewModels;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;

namespace ZenriDex.UI.Components.Settings
{
    public sealed class SettingsViewModel : HamburgerMenuConductor<ISettingsPage>, IConfigureWindow
    {
        private readonly IConfigurationResetter _resetter;

        private readonly IDialogManager _dialogManager;

        private readonly ISystemWindowManager _windowManager;


        public SettingsViewModel(IEnumerable<ISettingsPage> pages,
            IConfigurationResetter resetter,
            IDialogManager dialogManager,
            ISystemWindowManager windowManager)
            : base(pages)
        {
            DisplayName = SettingsStrings.DisplayName;
            // The command's can-execute reads CanGoBack, so it follows the active page's own back
            // state.
            GoBackCommand = new RelayCommand(_ => GoBack(), _ => CanGoBack);

            _resetter = resetter;
            _dialogManager = dialogManager;
            _windowManager = windowManager;
        }

        public ICommand GoBackCommand { get; }

        public bool CanGoBack => (ActiveScreen as IControlBack)?.CanGoBack ?? false;

        public bool CanRestoreDefaultsForPage => ActiveScreen is ICanRestoreDefaults;

        public void GoBack()
        {
            (ActiveScreen as IControlBack)?.GoBack();
        }

        public override void OnScreenActivated(ISettingsPage screen)
        {
            base.OnScreenActivated(screen);

            NotifyOfPropertyChange(nameof(CanGoBack));
            NotifyOfPropertyChange(nameof(CanRestoreDefaultsForPage));

            // Pages that implement IControlBack get a handler that forwards their CanGoBack change
            // notification, so the back command updates while the same page stays active.
            if (screen is IControlBack controlBack)
            {
                controlBack.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == nameof(CanGoBack))
                    {
                        NotifyOfPropertyChange(nameof(CanGoBack));
                    }
                };
            }
        }

        public async Task RestoreDefaultsForPage()
        {
            // Guards direct calls too: without an active page implementing ICanRestoreDefaults
            // there is no configuration path to reset.
            if (!CanRestoreDefaultsForPage)
            {
                return;
            }

            var dialog = new ConfirmDialogViewModel(
                SettingsStrings.ConfirmRestore_Title,
                SettingsStrings.ConfirmRestorePage_Text,
                SettingsStrings.ConfirmRestore_ConfirmText,
                SettingsStrings.ConfirmRestore_CancelText);

            var confirmed = await _dialogManager.ShowDialog(dialog, this);
            if (confirmed)
            {
                // Only the active page's configuration path is reset; RestoreDefaults below calls
                // the resetter with no path.
                var configurable = ActiveScreen as ICanRestoreDefaults;

                await _resetter.RestoreDefaults(configurable.ConfigurationPath);
            }
        }

        public async Task RestoreDefaults()
        {
            var dialog = new ConfirmDialogViewModel(
                SettingsStrings.ConfirmRestore_Title,
                SettingsStrings.ConfirmRestoreAll_Text,
                SettingsStrings.ConfirmRestore_ConfirmText,
                SettingsStrings.ConfirmRestore_CancelText);

            var confirmed = await _dialogManager.ShowDialog(dialog, this);
            if (confirmed)
            {
                await _resetter.RestoreDefaults();
            }
        }

        public void Configure(FluentWindow window)
        {
            // Fixed 1024 by 600 size; the window is made topmost only after it loads, through the
            // system window manager.
            window.Width = 1024;
            window.Height = 600;
            window.MakeTopmostOnLoad(_windowManager);
        }
    }
}
