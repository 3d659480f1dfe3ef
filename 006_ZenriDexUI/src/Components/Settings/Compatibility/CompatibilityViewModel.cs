/*
 * Settings page that hosts one active child screen at a time and switches between an index screen
 * and detail screens. The index screen is built once in the constructor and shown first. Detail
 * screens are handed in through ShowDetails. GoBack and Reset always return to that same index
 * instance. Every activation goes through the overridden ActivateItemAsync, which refreshes
 * CanGoBack for the bound UI.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;
using ZenriDex.UI.ViewModels;
using Serilog;

namespace ZenriDex.UI.Components.Settings.Compatibility
{
    internal class CompatibilityViewModel : Conductor<IScreen>.Collection.OneActive, ISettingsPage, IControlBack
    {
        /// <summary>
        /// Created once and reused, so returning from details shows the same index screen instead
        /// of a new one.
        /// </summary>
        private readonly IScreen _index;

        public PackIconModernKind Icon { get; } = PackIconModernKind.FoldedMap;

        public Symbol SymbolIcon { get; } = Symbol.ParkingLocation;

        public CompatibilityViewModel(
            ICompatibilityShimsManager shimsManager,
            ICompatibilityShimsStore shimsStore,
            ILogger logger,
            IConfigurationManager configurationManager)
        {
            this.DisplayName = CompatibilityStrings.DisplayName;
            // The index receives this conductor as a dependency alongside the shim services.
            this._index = new Index.IndexViewModel(shimsManager, shimsStore, this, logger, configurationManager);
            // Makes the index the active item before the page is first displayed.
            this.Reset();
        }

        /// <summary>
        /// True only while a details screen is active, so the back action is disabled on the index.
        /// </summary>
        public bool CanGoBack => this.ActiveItem is Details.DetailsViewModel;

        public Expression<System.Func<Configuration, object>> ConfigurationPath => c => c.Shims;

        public void Reset() => this.ActivateItemAsync(this._index);

        public override async Task ActivateItemAsync(IScreen item, CancellationToken cancellationToken = default)
        {
            await base.ActivateItemAsync(item, cancellationToken);
            // Raised after the base activation completes, so CanGoBack is read against the new
            // ActiveItem.
            this.NotifyOfPropertyChange(nameof(this.CanGoBack));
        }

        public void ShowDetails(IScreen screen) => this.ActivateItemAsync(screen);

        public void GoBack() => this.Reset();
    }
}
