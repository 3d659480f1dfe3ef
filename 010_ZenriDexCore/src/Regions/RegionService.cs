/*
 * Keeps the list of screen regions: for each attached monitor it picks the active region
 * configuration and divides the monitor's working area with RegionParser. The list is rebuilt on
 * startup, on configuration or region change messages from the bus, and, in the core part only, on
 * display layout and virtual desktop changes. Rebuilds caused by local changes also publish
 * RegionsChangedMessage; rebuilds caused by bus messages do not. Every rebuild raises
 * RegionsChanged.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.VirtualDesktops;
using ZenriDex.Core.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Serilog;

namespace ZenriDex.Core.Regions
{
    internal class RegionService : IEventDrivenService, IDisposable, IRegionService, IHandleMessage<ConfigurationChangedMessage>,
        IHandleMessage<RegionsChangedMessage>, IAsyncInitializerService
    {
        private readonly IMessageBus _bus;
        private readonly IConfigurationManager _configurationManager;
        private readonly IMonitorConfigurationManager _monitorConfigurationManager;
        private readonly RegionParser _regionParser;
        private readonly ILogger _logger;

        public event EventHandler<EventArgs> RegionsChanged;

        /// <summary>
        /// When the Monitor section is missing, virtual desktops are treated as having their own
        /// regions.
        /// </summary>
        public bool VirtualDesktopsHaveSeparateRegions {
            get { return _configurationManager.Configuration.Monitor?.VirtualDesktop ?? true; }
        }

        /// <summary>
        /// Replaced with a new list on each rebuild rather than changed in place.
        /// </summary>
        public List<Rectangle> Regions { get; private set; }

        public RegionService(IMessageBus bus, IConfigurationManager configurationManager, 
            IMonitorConfigurationManager monitorConfigurationManager, RegionParser regionParser, Serilog.ILogger logger, 
            ApplicationPart part)
        {
            _bus = bus;
            _configurationManager = configurationManager;
            _monitorConfigurationManager = monitorConfigurationManager;
            _regionParser = regionParser;
            _logger = logger;

            _bus.Subscribe<ConfigurationChangedMessage>(this);
            _bus.Subscribe<RegionsChangedMessage>(this);

            // Display and desktop events are only hooked in the core part; other parts rely on
            // messages from the bus.
            if (part == ApplicationPart.Core)
            {
                Monitor.LayoutChanged += DisplaySettingsChanged;
                if (VirtualDesktop.IsSupported)
                {
                    VirtualDesktop.CurrentChanged += VirtualDesktopChanged;
                    VirtualDesktop.EnableRaisingEvents = true;
                }
            }
        }

        public RegionConfiguration GetActiveRegionForMonitor(Monitor monitor)
        {
            var identifier = _monitorConfigurationManager.GetIdentifier(monitor);

            var presets = _configurationManager.Configuration.Presets;
            // Each stored entry is scored as the fraction of identifiers that match this monitor.
            // Device name, location and serial each add one out of three; with separate desktop
            // regions the denominator becomes five and the desktop matches by id, or failing that
            // by its index in the desktop list. Example without desktops: name and serial match,
            // location differs, score 2/3, about 0.67.
            var configuration = _monitorConfigurationManager.GetForMonitor(identifier, ids =>
            {
                int matches = 0;
                float largest = 3;

                if (ids.DeviceName == monitor.DeviceName) matches += 1;
                if (ids.LocationIdentifier == monitor.LocationIdentifier) matches += 1;
                if (ids.SerialNumber == monitor.SerialNumber) matches += 1;

                if (VirtualDesktop.IsSupported && VirtualDesktopsHaveSeparateRegions)
                {
                    matches += ids.VirtualDesktop == VirtualDesktop.Current.Id.ToString() ? 1 : 
                        ids.VirtualDesktopNumber == VirtualDesktop.All.IndexOf(VirtualDesktop.Current) ? 1 : 0;
                    largest += 2;
                }

                return matches / largest;
            });

            // Falls back to the first preset, then to an empty split configuration, so the result
            // is not null.
            return configuration.Active ?? presets.FirstOrDefault() ?? new SplitRegionConfiguration();
        }

        public async Task SetActiveRegionForMonitor(Monitor monitor, RegionConfiguration configuration)
        {
            var identifier = _monitorConfigurationManager.GetIdentifier(monitor);
            // The stored identifiers are rewritten from the monitor's current values, plus the
            // current desktop id and index when desktops have separate regions, so the scoring in
            // GetActiveRegionForMonitor matches this entry.
            await _monitorConfigurationManager.UpdateConfiguration(identifier, c =>
            {
                c.Active = configuration;
                c.Identifiers = new MonitorIdentifiers()
                {
                    DeviceName = monitor.DeviceName,
                    SerialNumber = monitor.SerialNumber,
                    LocationIdentifier = monitor.LocationIdentifier
                };

                if (VirtualDesktop.IsSupported && VirtualDesktopsHaveSeparateRegions)
                {
                    c.Identifiers.VirtualDesktop = VirtualDesktop.Current.Id.ToString();
                    c.Identifiers.VirtualDesktopNumber = VirtualDesktop.All.IndexOf(VirtualDesktop.Current);
                }
            });

            // Passing true publishes the new regions so other parts pick up the change.
            ResetRegions(true);
        }

        public void HandleMessage(ConfigurationChangedMessage message)
        {
            _logger.Debug("Reloading regions because of configuration change");
            ResetRegions(false);
        }

        public void HandleMessage(RegionsChangedMessage message)
        {
            _logger.Debug("Reloading regions because regions changed");
            // Passing false keeps a received RegionsChangedMessage from being published again.
            ResetRegions(false);
        }

        public Task InitializeAsync()
        {
            ResetRegions(false);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            Monitor.LayoutChanged -= DisplaySettingsChanged;
            if (VirtualDesktop.IsSupported)
            {
                VirtualDesktop.CurrentChanged -= VirtualDesktopChanged;
            }
            _bus.Dispose();
        }

        private void VirtualDesktopChanged(object sender, VirtualDesktopCurrentChangedEventArgs args)
        {
            // Without a Monitor section this reloads only when virtual desktops are supported.
            if (_configurationManager.Configuration.Monitor?.VirtualDesktop ?? VirtualDesktop.IsSupported)
            {
                _logger.Debug("Reloading regions because of virtual desktop changed");
                ResetRegions(true);
            }
        }

        private void DisplaySettingsChanged(object sender, System.EventArgs args)
        {
            _logger.Debug("Reloading regions because display settings changed");
            ResetRegions(true);
        }

        private void ResetRegions(bool publishMessages)
        {
            var regions = new List<Rectangle>();
            foreach (var monitor in Monitor.AttachedMonitors)
            {
                var activeRegion = GetActiveRegionForMonitor(monitor);
                if (activeRegion != null)
                {
                    // The active configuration's Splits tree is laid over the monitor's working
                    // area, so regions from all monitors end up in one list in AttachedMonitors
                    // order.
                    regions.AddRange(_regionParser.DivideAreaIntoRectangles(monitor.WorkingArea, (activeRegion as SplitRegionConfiguration).Splits));
                }
                else
                {
                    regions.Add(monitor.WorkingArea);
                }
            }

            Regions = regions;

            if (publishMessages)
            {
                _bus.Publish(new RegionsChangedMessage(regions));
            }
            
            _logger.Debug("Loaded {Number} regions", Regions.Count);
            // Raised for every rebuild, published or not, once Regions already holds the new list.
            RegionsChanged?.Invoke(this, new EventArgs());
        }
    }
}
