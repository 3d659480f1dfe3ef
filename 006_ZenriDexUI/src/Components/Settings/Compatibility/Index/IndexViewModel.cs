/*
 * Builds a list of shim summaries from the shims manager. Each summary's enabled state comes from
 * the configuration's toggled map or from the shim's default, and later changes are written back
 * to that map. Update downloads new shims through the manager and then rebuilds the list, keeping
 * CanUpdate off while it runs. Details open through the parent page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Serilog;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;
using ZenriDex.UI.Components.Settings.Compatibility.Details;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Compatibility.Index
{
    /// <summary>
    /// Lists the compatibility shims, each switched on or off as the configuration has it, and
    /// downloads the latest ones.
    /// </summary>
    internal sealed class IndexViewModel : Screen
    {
        private readonly ICompatibilityShimsManager _shimsManager;
        private readonly ICompatibilityShimsStore _shimsStore;
        private readonly CompatibilityViewModel _parent;
        private readonly ILogger _logger;
        private readonly IConfigurationManager _configurationManager;
        /// <summary>
        /// Starts true, so Update is available at once.
        /// </summary>
        private bool _canUpdate = true;

        public IndexViewModel(ICompatibilityShimsManager shimsManager, ICompatibilityShimsStore shimsStore, CompatibilityViewModel parent,
            ILogger logger, IConfigurationManager configurationManager)
        {
            _shimsManager = shimsManager;
            _shimsStore = shimsStore;
            _parent = parent;
            _logger = logger;
            _configurationManager = configurationManager;
            DisplayName = IndexStrings.DisplayName;
            // The command can always run; its parameter must be a ShimSummary, or the cast throws.
            ShowDetailsCommand = new Helpers.RelayCommand(shim => ShowDetails((ShimSummary)shim), _ => true);
            Load();
        }

        public ICollection<ShimSummary> Shims { get; private set; }

        /// <summary>
        /// Null when the store has no last update; otherwise that value is formatted into the
        /// localized text.
        /// </summary>
        public string LastUpdated => _shimsStore.LastUpdate == null ? null : string.Format(IndexStrings.LastUpdated, _shimsStore.LastUpdate);

        public System.Windows.Input.ICommand ShowDetailsCommand { get; }

        public bool CanUpdate
        {
            get => _canUpdate;
            private set
            {
                _canUpdate = value;
                NotifyOfPropertyChange(nameof(CanUpdate));
            }
        }

        public async void Update()
        {
            CanUpdate = false;
            try
            {
                await _shimsManager.UpdateShimsAsync();
                // Load runs only after a successful update; on failure the warning is logged and
                // the old list stays.
                Load();
            }
            catch (Exception e)
            {
                _logger.Warning(e, "Could not update the compatibility shims");
            }

            // Reached after success and after a logged failure alike, so updating is re-enabled
            // either way.
            CanUpdate = true;
        }

        public void ShowDetails(ShimSummary shim) => _parent.ShowDetails(new DetailsViewModel(shim));

        private void Load()
        {
            var toggled = _configurationManager.Configuration.Shims.Toggled;
            Shims = _shimsManager.Shims.Select(shim =>
            {
                var summary = new ShimSummary(shim);
                // A shim that cannot be disabled always takes its default; any other shim takes
                // its saved toggle when it has one. For example, CanDisable true and toggled[id] =
                // false give false even when DefaultEnabled is true.
                summary.Enabled = !shim.CanDisable || !toggled.TryGetValue(shim.Id, out var enabled) ? shim.DefaultEnabled : enabled;
                // Only a shim that can be switched off keeps the user's choice.
                summary.PropertyChanged += (sender, args) =>
                {
                    // Any property change of the summary triggers this write, and it stores
                    // Enabled whichever property changed.
                    if (shim.CanDisable)
                        _configurationManager.UpdateConfiguration(c => c.Shims.Toggled[shim.Id] = summary.Enabled);
                };
                return summary;
            }).ToList();
            // Shims is replaced, not modified, so both properties are raised for bindings to read
            // them again.
            NotifyOfPropertyChange(nameof(Shims));
            NotifyOfPropertyChange(nameof(LastUpdated));
        }
    }
}
