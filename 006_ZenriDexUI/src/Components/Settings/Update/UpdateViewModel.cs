/*
 * Backs the update settings page. It binds the Enabled and Channel settings to configuration and
 * shows update progress from the UpdateStateMessage held by the bus. The page subscribes to the
 * bus in its constructor. Each incoming state message only raises change notifications, after
 * which the state-derived properties re-read the stored message. Update publishes a check request
 * and Restart publishes a restart request, with CanUpdate and CanRestart gating them on the
 * current state.
 */
using MahApps.Metro.IconPacks;
using System;
using System.Linq.Expressions;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Update;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Update
{
    // Used by Caliburn
    #pragma warning disable CA1812
    internal sealed class UpdateViewModel : SettingsAwareViewModelBase, ISettingsPage, IHandleMessage<UpdateStateMessage>
    {
        private readonly IMessageBus _bus;

        public UpdateViewModel(IConfigurationManager configurationManager, IMessageBus bus)
            : base(configurationManager)
        {
            _bus = bus;

            DisplayName = UpdateStrings.DisplayName;

            NotifyOfConfigurationChange(c => c.Updates.Enabled, nameof(Enabled));
            NotifyOfConfigurationChange(c => c.Updates.Channel, nameof(Channel));

            // The subscription is made once here and is not tied to page activation.
            _bus.Subscribe(this);
        }

        public PackIconModernKind Icon { get; } = PackIconModernKind.Refresh;

        public Symbol SymbolIcon { get; } = Symbol.Sync;

        public Expression<Func<Configuration, object>> ConfigurationPath => c => c.Updates;

        public bool Enabled
        {
            get => Configuration.Updates.Enabled;
            set => ConfigurationManager.UpdateConfiguration(c => c.Updates.Enabled = value);
        }

        public UpdateChannelType Channel
        {
            get => Configuration.Updates.Channel;
            set => ConfigurationManager.UpdateConfiguration(c => c.Updates.Channel = value);
        }

        /// <summary>
        /// Before any message has been sent, the page shows Unchecked, no last-checked time and an empty
        /// version.
        /// </summary>
        public UpdateState State => StateMessage?.State ?? UpdateState.Unchecked;

        /// <summary>
        /// The send time of the latest state message serves as the last-checked time; it is null
        /// before any message.
        /// </summary>
        public DateTime? LastChecked => StateMessage?.Sent;

        public string UpdatingTo => StateMessage?.Version ?? string.Empty;

        /// <summary>
        /// True while a check, download or install is in progress; ReadyToRun, NoUpdate and
        /// UpdateAvailable count as not working.
        /// </summary>
        public bool IsWorking => State == UpdateState.CheckingForUpdates || State == UpdateState.Downloading || State == UpdateState.Installing;

        /// <summary>
        /// There is no cached copy: every read asks the bus for the stored message, so all
        /// state-derived properties draw on the latest one.
        /// </summary>
        private UpdateStateMessage StateMessage => _bus.GetStateMessage<UpdateStateMessage>(UpdateStateMessage.KeyName);

        public void Update()
        {
            _bus.Publish(new CheckForUpdateMessage());
        }

        public void Restart()
        {
            _bus.Publish(new RestartMessage());
        }

        public bool CanRestart()
        {
            return State == UpdateState.ReadyToRun;
        }

        public bool CanUpdate()
        {
            // For example, while Downloading both CanUpdate and CanRestart are false, while in
            // ReadyToRun only CanRestart is true.
            return State == UpdateState.Unchecked || State == UpdateState.NoUpdate || State == UpdateState.UpdateAvailable;
        }

        public void HandleMessage(UpdateStateMessage message)
        {
            // The message argument itself is not read; the notifications make bindings re-read
            // StateMessage from the bus.
            NotifyOfPropertyChange(nameof(State));
            NotifyOfPropertyChange(nameof(LastChecked));
            NotifyOfPropertyChange(nameof(UpdatingTo));
            NotifyOfPropertyChange(nameof(IsWorking));
            // Raising these names makes Caliburn re-evaluate the guard methods for the Update and
            // Restart actions.
            NotifyOfPropertyChange(nameof(CanUpdate));
            NotifyOfPropertyChange(nameof(CanRestart));
        }
    }
    #pragma warning restore CA1812
}
