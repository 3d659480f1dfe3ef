/*
 * Settings page exposing the error-reporting switch and anonymity level as bindable properties.
 * Getters read the current configuration. Setters never store a value locally; they send the
 * change to the configuration manager. The base class's NotifyOfConfigurationChange links
 * configuration paths to the property names the UI should refresh when those values change.
 */
using System.Linq.Expressions;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.Core.Settings;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.ErrorReporting
{
    internal class ErrorReportingViewModel : SettingsAwareViewModelBase, ISettingsPage
    {
        public PackIconModernKind Icon { get; } = PackIconModernKind.Graph;
        public Symbol SymbolIcon { get; } = Symbol.Bug;

        public ErrorReportingViewModel(IConfigurationManager configurationManager)
            : base(configurationManager)
        {
            this.DisplayName = ErrorReportingStrings.DisplayName;

            // Maps each configuration value to the property the view binds to, so external or
            // self-made updates reach the UI.
            this.NotifyOfConfigurationChange(c => c.ErrorReporting.Enabled, nameof(this.Enabled));
            this.NotifyOfConfigurationChange(c => c.ErrorReporting.AnonymityLevel, nameof(this.AnonymityLevel));
            this.NotifyOfConfigurationChange(c => c.ErrorReporting.Enabled);
        }

        public Expression<System.Func<Configuration, object>> ConfigurationPath => c => c.ErrorReporting;

        public bool Enabled
        {
            get => this.Configuration.ErrorReporting.Enabled;
            // The getter reflects the new value only once the configuration manager has applied
            // the update.
            set => this.ConfigurationManager.UpdateConfiguration(c => c.ErrorReporting.Enabled = value);
        }

        public ErrorReportingAnonymityLevel AnonymityLevel
        {
            get => this.Configuration.ErrorReporting.AnonymityLevel;
            set => this.ConfigurationManager.UpdateConfiguration(c => c.ErrorReporting.AnonymityLevel = value);
        }
    }
}
