using System;
using System.Linq;
using System.Windows;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Controls;
using ZenriDex.UI.Views;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// The region editor of one monitor, in a window over that monitor: its grid shows the regions
    /// in Configuration, which the editor divides and joins, loads from the presets and saves as one.
    /// </summary>
    internal sealed class SetRegionViewModel : ClosableScreen, IConfigureWindow
    {
        private readonly Action _apply;
        private readonly IPresetManager _presetManager;
        private RegionConfiguration _configuration;
        private DivisibleGrid _grid;
        private bool _loading;

        public SetRegionViewModel(Monitor monitor, Action apply, IPresetManager presetManager, string monitorId)
        {
            Monitor = monitor;
            _apply = apply;
            _presetManager = presetManager;
            DisplayName = $"{SetRegionStrings.RegionSetup}: {monitorId}";
        }

        public Monitor Monitor { get; }

        /// <summary>
        /// The window shows once its regions are loaded.
        /// </summary>
        public bool Loading
        {
            get => _loading;
            set
            {
                _loading = value;
                // The view is attached under the context that the window was shown with.
                if (!value && Views.Values.FirstOrDefault() is DependencyObject view)
                    Window.GetWindow(view).Opacity = 1;
            }
        }

        public RegionConfiguration Configuration
        {
            get => _configuration;
            set
            {
                _configuration = value;
                _grid?.ApplyRegion((value as SplitRegionConfiguration)?.Splits);
            }
        }

        public DivisibleGrid Grid
        {
            set
            {
                _grid = value;
                Configuration = _configuration;
            }
        }

        /// <summary>
        /// Takes the regions of the grid; divided otherwise than it was loaded, they lose the name.
        /// </summary>
        public void ApplyRegionsToConfiguration() => _configuration = new SplitRegionConfiguration
        {
            Name = _grid.IsModified ? null : _configuration?.Name,
            Splits = _grid.AsRegion()
        };

        public void UseRegions() => _apply();

        public void CancelChanges() => TryCloseAsync();

        /// <summary>
        /// Loads the preset after the one shown, in the order of the presets.
        /// </summary>
        public void LoadPreset()
        {
            var presets = _presetManager.All.ToList();
            if (presets.Count > 0)
                Configuration = presets[(presets.FindIndex(p => p.Name == _configuration?.Name) + 1) % presets.Count];
        }

        public async void SavePreset()
        {
            ApplyRegionsToConfiguration();
            _configuration.Name = $"{SetRegionStrings.RegionSetup} {_presetManager.All.Count + 1}";
            await _presetManager.SavePreset(_configuration);
        }

        public void MonitorInfo() => MessageBox.Show(
            $"{DisplayName}\n{Monitor.FriendlyName} ({Monitor.DeviceName})\n{Monitor.Bounds.Width} x {Monitor.Bounds.Height}, {Monitor.HorizontalDpi} dpi",
            SetRegionStrings.ShowMonitorInfo);

        /// <summary>
        /// The window covers the monitor's working area.
        /// </summary>
        public void Configure(FluentWindow window)
        {
            var scale = Monitor.HorizontalDpi == 0 ? 1 : Monitor.HorizontalDpi / 96.0;
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = Monitor.WorkingArea.Left / scale;
            window.Top = Monitor.WorkingArea.Top / scale;
            window.Width = Monitor.WorkingArea.Width / scale;
            window.Height = Monitor.WorkingArea.Height / scale;
        }
    }
}
