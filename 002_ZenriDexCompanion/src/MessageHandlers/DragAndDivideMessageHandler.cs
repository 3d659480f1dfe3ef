/*
 * While a window is dragged, tracks which region border lies nearest the cursor and which desktop
 * windows maximized to a region share that border. Moving events fill the cached drag state in
 * _movingWindow, _borders, _closestBorder and _borderingWindows. A Moved event clears the first
 * three so the next drag starts fresh.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    class DragAndDivideMessageHandler : WindowMessageHandlerBase
    {
        /// <summary>
        /// Border margin passed to GetBorders for both region borders and window borders.
        /// </summary>
        private const int SnapDistance = 25;

        private readonly IRegionService _regionService;
        private readonly ISystemWindowManager _systemWindowManager;
        private readonly ICursorService _cursorService;

        private ISystemWindow _movingWindow = null;
        private IList<Line> _borders = null;
        private Line _closestBorder = null;
        private IList<ISystemWindow> _borderingWindows = null;

        public DragAndDivideMessageHandler(IRegionService regionService, ISystemWindowManager systemWindowManager, ICursorService cursorService)
            : base(WindowMessageNames.Moving, WindowMessageNames.Moved)
        {
            _regionService = regionService;
            _systemWindowManager = systemWindowManager;
            _cursorService = cursorService;
        }

        protected override void ActInternal(string messageName, Message message)
        {
            if (messageName == WindowMessageNames.Moving)
            {
                // Region borders are rebuilt only when a different window starts moving, so one
                // drag reuses a single border list for all its Moving events.
                if (_movingWindow == null || _movingWindow.Handle != message.WParam)
                {
                    _movingWindow = _systemWindowManager.FromHandle(message.WParam);
                    _borders = _regionService.Regions
                        .SelectMany(r => r.GetBorders(SnapDistance)).ToList();
                }

                var cursor = _cursorService.Position;
                var closest = _borders.OrderBy(l => l.DistanceTo(cursor)).FirstOrDefault();
                // With no regions there are no borders and nothing to track.
                if (closest == null)
                    return;

                // Bordering windows are searched again only when the nearest border changes, not
                // on every cursor move.
                if (!closest.Equals(_closestBorder))
                {
                    _borderingWindows = _systemWindowManager.DesktopWindows
                        .Where(w => w.HasProperty(WindowProperties.MaximizedToRegion))
                        .Where(w => w.Position.GetBorders(SnapDistance).Any(b => b.Equals(closest)))
                        .ToList();
                    _closestBorder = closest;
                }
            }
            else if (messageName == WindowMessageNames.Moved)
            {
                _movingWindow = null;
                _borders = null;
                _closestBorder = null;
            }
        }
    }
}
