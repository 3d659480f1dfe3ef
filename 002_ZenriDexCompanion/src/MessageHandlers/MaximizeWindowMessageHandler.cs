/*
 * Toggles a window between maximized-to-region and its stored position when a Maximize message
 * arrives. A window tagged with the MaximizedToRegion property is restored. Otherwise it is fitted
 * to the region under the cursor, or else the nearest region, and its earlier bounds are stored
 * for the later restore.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Shims;
using Serilog;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    internal class MaximizeWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly IRegionService _regionService;
        private readonly ISystemWindowManager _systemWindowManager;
        private readonly ICompatibilityShimsManager _shims;
        private readonly ICursorService _cursorService;
        private readonly ILogger _logger;
        private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;

        public MaximizeWindowMessageHandler(IRegionService regionService, ISystemWindowManager systemWindowManager, ICompatibilityShimsManager shims, ICursorService cursorService, ILogger logger, IZenriDexWindowOperationsAccessor zenridexAccessor)
            : base(WindowMessageNames.Maximize)
        {
            _regionService = regionService;
            _systemWindowManager = systemWindowManager;
            _shims = shims;
            _cursorService = cursorService;
            _logger = logger;
            _zenridexAccessor = zenridexAccessor;
        }

        protected override void ActInternal(string messageName, Message message)
        {
            // LParam tells whether the user triggered the maximize. Such messages are handled only
            // for windows the shims report as emulating maximize, while other sources always
            // continue.
            var isUserAction = (message.LParam.ToInt32() == (int)MaximizeSource.UserAction);

            var window = _systemWindowManager.FromHandle(message.WParam);
            if (window == null)
                return;

            if (isUserAction && !_shims.WindowEmulatesMaximize(window))
                return;

            var operations = _zenridexAccessor.For(window);

            if (window.HasProperty(WindowProperties.MaximizedToRegion))
            {
                operations.RestorePosition();
                _logger.Debug("Restored {windowTitle} (#{windowHandle})", window.Title, window.Handle.ToString());
            }
            else
            {
                var cursorPosition = _cursorService.Position;

                var maximizeRegion = _regionService.Regions.FirstOrDefault(r => r.Contains(cursorPosition));
                var originalPosition = window.Position;
                // A cursor outside every region falls back to the region with the smallest
                // GetDistance. For example, with the cursor in a gap between two regions, the
                // closer one wins.
                if (maximizeRegion == Rectangle.Empty)
                {
                    maximizeRegion = _regionService.Regions
                        .OrderBy(r => r.GetDistance(cursorPosition)).FirstOrDefault();
                }

                // Empty here when there are no regions to choose from.
                if (maximizeRegion == Rectangle.Empty)
                    return;


                // Takes the window out of any system maximized or minimized state before sizing it
                // to the region. The stored position is the one read before this call.
                window.Show(WindowShowStyle.Restore);
                operations.MaximizeToRegion(maximizeRegion);
                operations.StorePosition(originalPosition);

                _logger.Debug("Maximized window {windowTitle} (#{windowHandle}) to region {region}", window.Title, window.Handle.ToString(), maximizeRegion.ToString());
            }
        }
    }
}
