/*
 * Rebuilds the hook's snapping options from configuration: whether to snap to windows, the snap
 * distance, and extra target rectangles taken from monitor working areas and regions according to
 * the SnapTo choices. Everything is recomputed and sent in full at initialisation, on
 * Behavior.Snap changes and from the region and screen message handlers. Dispose removes the
 * configuration handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Companion.Hook
{
    internal class SnapController : IAsyncInitializerService, IEventDrivenService, IDisposable,
                                    IHandleMessage<RegionsChangedMessage>,
                                    IHandleMessage<ScreensChangedMessage>
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly IHookMethods          _hook;
        private readonly IRegionService        _regionService;
        private readonly ILogger               _logger;

        private readonly IConfigurationSubscription _configurationSubscription;

        public SnapController(IConfigurationManager configurationManager, IHookMethods hook, IRegionService regionService, ILogger logger, IMessageBus bus)
        {
            bus.Subscribe<RegionsChangedMessage>(this);
            _hook                = hook;
            _regionService       = regionService;
            _logger              = logger;
            _configurationManager = configurationManager;

            _configurationSubscription = _configurationManager.SubscribeTo(c => c.Behavior.Snap);
            _configurationSubscription.Changed += SnapConfigurationChanged;
        }

        public void Dispose()
        {
            _configurationSubscription.Changed -= SnapConfigurationChanged;
        }

        public void HandleMessage(RegionsChangedMessage message)
        {
            UpdateSettings();
        }

        public void HandleMessage(ScreensChangedMessage message)
        {
            UpdateSettings();
        }

        private void UpdateSettings()
        {
            var configuration = _configurationManager.Configuration.Behavior.Snap;
            
            var additionalSnapAreas = new List<Rectangle>();
            // Screen and Region are independent choices. For example, with To holding Screen and
            // Window on two monitors, two working areas are sent and window snapping is on.
            if (configuration.To.Contains(SnapTo.Screen))
            {
                additionalSnapAreas.AddRange(Monitor.AttachedMonitors.Select(m => m.WorkingArea));
            }
            if (configuration.To.Contains(SnapTo.Region))
            {
                additionalSnapAreas.AddRange(_regionService.Regions);
            }
            
            // With neither Screen nor Region chosen, an empty list is sent, leaving only window
            // snapping if it is chosen.
            _hook.SetSnapOptions(configuration.To.Contains(SnapTo.Window), configuration.Distance, additionalSnapAreas);
            _logger.Debug("Notified hook of snap settings.");
        }

        public Task InitializeAsync()
        {
            UpdateSettings();
            return Task.CompletedTask;
        }

        private void SnapConfigurationChanged(object sender, EventArgs e)
        {
            UpdateSettings();
        }
    }
}
