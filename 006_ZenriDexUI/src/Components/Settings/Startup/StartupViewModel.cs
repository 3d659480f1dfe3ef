/*
 * Backs the startup settings page. The constructor reads once whether UAC is enabled on the
 * machine and the elevation flag from the bus's stored ElevationStateMessage. StartOnLogon is read
 * from and written to the configuration directly. Turning elevation on or off saves the
 * RunElevated flag and then publishes a restart request on the message bus.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using MahApps.Metro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Startup
{
    internal sealed class StartupViewModel : SettingsAwareViewModelBase, ISettingsPage
    {
        private readonly IMessageBus _bus;
        private readonly IUserAccountControl _uac;

        public StartupViewModel(IMessageBus bus, IConfigurationManager configurationManager, IUserAccountControl uac)
            : base(configurationManager)
        {
            _bus = bus;
            _uac = uac;

            DisplayName = StartupStrings.DisplayName;

            ElevationEnabledOnMachine = uac.IsEnabledOnMachine;
            // Defaults to false when the bus holds no elevation state message under its key.
            IsElevated = _bus.GetStateMessage<ElevationStateMessage>(ElevationStateMessage.KeyName)?.IsElevated ?? false;

            // StartOnLogon has no backing field, so it is registered for change notification
            // against its configuration path.
            NotifyOfConfigurationChange(c => c.Startup.StartOnLogon, nameof(StartOnLogon));
        }

        public PackIconModernKind Icon { get; } = PackIconModernKind.Shield;

        public Symbol SymbolIcon { get; } = Symbol.Redo9;

        public bool ElevationEnabledOnMachine { get; }

        public bool IsElevated { get; }

        public bool StartOnLogon
        {
            get => Configuration.Startup.StartOnLogon;
            // The setter keeps no local copy; the value is stored only through the configuration
            // manager.
            set => ConfigurationManager.UpdateConfiguration(c => c.Startup.StartOnLogon = value);
        }

        public Expression<Func<Configuration, object>> ConfigurationPath => c => c.Startup;

        public async void EnableElevation()
        {
            // The update is awaited before the restart is published, so the flag is saved before
            // the restart is requested.
            await ConfigurationManager.UpdateConfiguration(c => c.Startup.RunElevated = true);
            _bus.Publish(new RestartMessage());
        }

        public async void DisableElevation()
        {
            await ConfigurationManager.UpdateConfiguration(c => c.Startup.RunElevated = false);
            _bus.Publish(new RestartMessage());
        }
    }
}
