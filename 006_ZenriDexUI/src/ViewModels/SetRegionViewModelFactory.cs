/*
 * Builds a monitor's region editor with the shared preset manager. The monitor's identifier comes
 * from the monitor configuration manager, and the editor shows it in its display name.
 */
using System;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.UI.ViewModels
{
    internal sealed class SetRegionViewModelFactory : ISetRegionViewModelFactory
    {
        private readonly IPresetManager _presetManager;
        private readonly IMonitorConfigurationManager _monitorConfigurationManager;

        public SetRegionViewModelFactory(IPresetManager presetManager, IMonitorConfigurationManager monitorConfigurationManager)
        {
            _presetManager = presetManager;
            _monitorConfigurationManager = monitorConfigurationManager;
        }

        /// <summary>
        /// Each call makes a new editor, reading the identifier at that moment, and passes the
        /// apply action through unchanged.
        /// </summary>
        public SetRegionViewModel Create(Monitor monitor, Action apply) =>
            new SetRegionViewModel(monitor, apply, _presetManager, _monitorConfigurationManager.GetIdentifier(monitor));
    }
}
