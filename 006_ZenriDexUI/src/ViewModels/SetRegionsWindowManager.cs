/*
 * Opens one region editor window per attached monitor and loads each editor with that monitor's
 * active region configuration. Closing any editor closes them all. Applying saves every monitor's
 * regions through the region service and then closes all editors. IsActive blocks a second
 * Activate until Close has run.
 */
using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenriDex.UI.ViewModels
{
    internal sealed class SetRegionsWindowManager : IConfigureWindow
    {
        private readonly ILogger _logger;
        private readonly IWindowManager _windowManager;
        private readonly IRegionService _regionService;
        private readonly IMonitorConfigurationManager _monitorConfigurationManager;
        private readonly ISetRegionViewModelFactory _modelFactory;
        /// <summary>
        /// Replaced on each Activate. Close and ApplyCallback work on the editors from the most
        /// recent activation.
        /// </summary>
        private IList<SetRegionViewModel> _models;

        public SetRegionsWindowManager(ILogger logger, IWindowManager windowManager, IRegionService regionService, IMonitorConfigurationManager monitorConfigurationManager, ISetRegionViewModelFactory modelFactory)
        {
            _logger = logger;
            _windowManager = windowManager;
            _regionService = regionService;
            _monitorConfigurationManager = monitorConfigurationManager;
            _modelFactory = modelFactory;
        }

        public bool IsActive { get; private set; }

        public void Activate()
        {
            if (IsActive)
            {
                return;
            }
            
            // Each editor gets ApplyCallback, so applying from any monitor's editor saves all
            // monitors.
            _models = Monitor.AttachedMonitors.Select(m => _modelFactory.Create(m, ApplyCallback)).ToList();
            _logger.Information("Found {count} screens.", _models.Count);
            foreach (var model in _models)
            {
                // Windows are shown first while marked as loading. Configurations are assigned in
                // a second pass once every window is up.
                model.Loading = true;
                _logger.Debug("Showing region editor on monitor {deviceName}", model.Monitor.DeviceName);
                // Not awaited. This manager is passed as the window settings object.
                _windowManager.ShowWindowAsync(model, this);
                _logger.Debug("Showed region editor on monitor {deviceName}", model.Monitor.DeviceName);
            }

            foreach (var vm in _models)
            {
                var monitorId = _monitorConfigurationManager.GetIdentifier(vm.Monitor);
                var configuration = _regionService.GetActiveRegionForMonitor(vm.Monitor);
                _logger.Debug("Applying regions to {monitorId}", monitorId);
                vm.Configuration = configuration;
                vm.Loading = false;
                _logger.Debug("Regions applied for {monitorId}", monitorId);

                // Subscribed after configuration, so deactivation of any editor triggers Close.
                vm.Deactivated += OnClosed;
            }

            IsActive = true;
        }

        public void Close()
        {
            if (IsActive)
            {
                // Cleared before the editors close. Each closing editor's Deactivated handler
                // calls Close again and returns at this check.
                IsActive = false;
                foreach (var vm in _models)
                {
                    vm.TryCloseAsync();
                }
            }
        }

        public void Configure(Controls.FluentWindow window)
        {
            // The window starts fully transparent.
            window.Opacity = 0;
        }

        private Task OnClosed(object sender, Caliburn.Micro.DeactivationEventArgs e)
        {
            Close();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Saves monitors one at a time, awaiting each write, in the order of _models. Every
        /// editor's regions are copied into its configuration before that configuration is stored.
        /// </summary>
        private async void ApplyCallback()
        {
            _logger.Debug("Applying region changes");
            foreach (var setRegionViewModel in _models)
            {
                setRegionViewModel.ApplyRegionsToConfiguration();
                var monitorId = _monitorConfigurationManager.GetIdentifier(setRegionViewModel.Monitor);
                await _regionService.SetActiveRegionForMonitor(setRegionViewModel.Monitor,
                    setRegionViewModel.Configuration);
                _logger.Information("Updated regions on {monitorId}", monitorId);
            }

            Close();
        }
    }
}
