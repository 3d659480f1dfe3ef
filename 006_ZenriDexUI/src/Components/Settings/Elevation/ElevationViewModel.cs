/*
 * Backs the settings page for running elevated. It records the machine's UAC state and the current
 * process's elevation once, when it is constructed. Its two actions save the startup run-elevated
 * setting through the base class's configuration manager, then publish a restart message.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;
using ZenriDex.UI.Controls;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Elevation
{
    internal sealed class ElevationViewModel : SettingsAwareViewModelBase, ISettingsPage
    {
        private readonly IMessageBus _bus;
        private readonly IUserAccountControl _uac;

        public PackIconModernKind Icon { get; } = PackIconModernKind.Shield;
        public Symbol Windows10Icon { get; } = Symbol.Admin;

        public ElevationViewModel(IMessageBus bus, IConfigurationManager configurationManager, IUserAccountControl uac) : base(configurationManager)
        {
            _bus = bus;
            _uac = uac;

            DisplayName = ElevationStrings.DisplayName;

            // Read once here; these properties have no setters, so they don't track later changes.
            ElevationEnabledOnMachine = uac.IsEnabledOnMachine;
            IsElevated = uac.IsCurrentProcessElevated;
        }

        public bool ElevationEnabledOnMachine { get; }
        public bool IsElevated { get; }

        public async void EnableElevation()
        {
            // The restart message is published only after this awaited update finishes; if the
            // update throws, no restart is published.
            await ConfigurationManager.UpdateConfiguration(c => { c.Startup.RunElevated = true; });
            _bus.Publish(new RestartMessage());
        }

        public async void DisableElevation()
        {
            await ConfigurationManager.UpdateConfiguration(c => { c.Startup.RunElevated = false; });
            _bus.Publish(new RestartMessage());
        }
    }
}
