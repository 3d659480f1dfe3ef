/*
 * Settings page for choosing the interface language and requesting a restart. The constructor
 * builds the list of selectable cultures from the language manager. SelectedCulture reads and
 * writes the configured language code through the configuration manager. After a write finishes,
 * the page asks the language manager whether the language changed and exposes that as
 * CultureHasChanged. Restart and Translate hand work off to the message bus and to a process
 * launch.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Language
{
    internal sealed class LanguageViewModel : SettingsAwareViewModelBase, ISettingsPage
    {
        #region Instance Housekeeping

        private readonly ILanguageManager _languageManager;
        private readonly IMessageBus _bus;

        public LanguageViewModel(
            IConfigurationManager configurationManager,
            ILanguageManager languageManager,
            IMessageBus bus)
                : base(configurationManager)
        {
            this.DisplayName = LanguageStrings.DisplayName;
            this.NotifyOfConfigurationChange(c => c.Language, nameof(this.SelectedCulture));

            this._languageManager = languageManager;
            this._bus = bus;

            // Cultures are sorted by native name. An entry wrapping a null culture is then put at
            // index 0, so it always comes first.
            this.AvailableCultures = languageManager.Cultures.Select(c => new CultureViewModel(c))
                .OrderBy(c => c.NativeName)
                .ToList();
            this.AvailableCultures.Insert(0, new CultureViewModel(null));
        }

        /// <summary>
        /// Passes a null configuration manager and leaves the language manager, bus and culture
        /// list unset. Only members that tolerate nulls work on such an instance.
        /// </summary>
        internal LanguageViewModel()
            : base(null)
        {
        }

        #endregion

        public Symbol SymbolIcon => Symbol.Earth;
        public PackIconModernKind Icon => PackIconModernKind.Globe;

        public Expression<System.Func<Configuration, object>> ConfigurationPath => c => c.Language;

        public CultureViewModel SelectedCulture
        {
            // Returns a new wrapper on every read. When no language is configured, or the
            // configuration itself is null, it wraps a null culture.
            get => new CultureViewModel(
                this.Configuration?.Language != null ? new System.Globalization.CultureInfo(this.Configuration.Language) : null);
            // Selecting the null-culture entry stores a null language code. The continuation runs
            // after the update task ends and copies the manager's changed flag, then notifies the
            // view.
            set => this.ConfigurationManager.UpdateConfiguration(c => c.Language = value?.LanguageCode)
                .ContinueWith(t =>
                {
                    this.CultureHasChanged = this._languageManager.LanguageChanged;
                    this.NotifyOfPropertyChange(nameof(this.CultureHasChanged));
                });
        }

        public bool CultureHasChanged { get; private set; }

        public IList<CultureViewModel> AvailableCultures { get; private set; }

        /// <summary>
        /// Publishes a restart request on the bus; whichever subscriber handles RestartMessage
        /// performs the actual restart.
        /// </summary>
        public void Restart() => this._bus.Publish(new RestartMessage());

        public void Translate() => Process.Start("https://www.product.example/translate");
    }
}
