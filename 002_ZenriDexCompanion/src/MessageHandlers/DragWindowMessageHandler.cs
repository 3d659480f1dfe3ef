/*
 * Lets the user drop a window into a region by holding Alt while dragging. During Moving with Alt
 * held, a highlight form appears and animates toward the region under the cursor. On Moved with
 * Alt held, the window is maximized to that region, and once a region is known, Moved runs
 * window-moved recipes. _lastRegion links these steps, with Rectangle.Empty meaning none, and is
 * reset when the drag ends or Alt is released.
 */
using System;
using System.Drawing;
using ZenriDex.Companion.Animation;
using ZenriDex.Companion.Animation.Easing;
using ZenriDex.Core;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Core.Shims;
using Serilog;
using System.Linq;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    public class DragWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly IRegionService _regionService;
        private readonly ICursorService _cursorService;
        private readonly IKeyboardService _keyboard;
        private readonly ILogger _logger;
        private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;
        private readonly IRecipeController _recipeController;

        private readonly AnimationManager<Rectangle> _animationManager;
        private readonly RegionHighlightForm _highlightForm;
        private Rectangle _lastRegion;

        public DragWindowMessageHandler(ISystemWindowManager windowManager, IRegionService regionService, ICursorService cursorService, IKeyboardService keyboard, ILogger logger, IZenriDexWindowOperationsAccessor zenridexAccessor, IRecipeController recipeController, ICompatibilityShimsManager shimsManager) : base(WindowMessageNames.Moving, WindowMessageNames.Moved)
        {
            _windowManager = windowManager;
            _regionService = regionService;
            _cursorService = cursorService;
            _keyboard = keyboard;
            _logger = logger;
            _zenridexAccessor = zenridexAccessor;
            _recipeController = recipeController;

            // A 250 ms quadratic ease-in-out animation reports each intermediate rectangle to
            // AnimationOnNewPosition, which resizes the highlight form.
            var animation = new RectangleAnimation(new QuadraticEaseInOut(), TimeSpan.FromMilliseconds(250));
            animation.NewPosition += AnimationOnNewPosition;
            _animationManager = new AnimationManager<Rectangle>(animation);

            _highlightForm = new RegionHighlightForm();
            // Marks the highlight form as ignored so the created and shown handlers skip it.
            shimsManager.IgnoreWindow(_windowManager.FromHandle(_highlightForm.Handle));
        }

        protected override void ActInternal(string messageName, Message message)
        {
            var moveModifierDown = _keyboard.IsModifierPressed(KeyModifiers.Alt);
            if (messageName == WindowMessageNames.Moving && moveModifierDown)
            {
                // While the cursor stays inside the last region, nothing is looked up again. The
                // search runs on the first Moving event or once the cursor leaves that region.
                if (_lastRegion == Rectangle.Empty || !_lastRegion.Contains(_cursorService.Position))
                {
                    var window = _windowManager.FromHandle(message.WParam);
                    if (window == null)
                    {
                        _logger.Warning("Received Moving event for window {windowHandle}, but the window doesn't exist.",
                            message.WParam.ToString("x"));
                        return;
                    }
                    // When no region holds the cursor, FirstOrDefault yields default(Rectangle),
                    // which equals Rectangle.Empty, and the highlight is left as it is.
                    var activeRegion = _regionService.Regions.FirstOrDefault(r => r.Contains(_cursorService.Position));

                    // Captured before Show so the start bounds below can tell a first appearance
                    // from a move between regions.
                    var wasHidden = !_highlightForm.Visible;
                    if (activeRegion != _lastRegion && activeRegion != Rectangle.Empty)
                    {
                        var highlightWindow = _windowManager.FromHandle(_highlightForm.Handle);
                        _lastRegion = activeRegion;

                        // On first appearance the highlight starts at the dragged window's bounds
                        // and grows to the region. Afterwards it slides from its current
                        // rectangle, for example from region A's bounds to region B's.
                        if (wasHidden)
                            highlightWindow.Position = window.Position;

                        _highlightForm.WindowToEmulate = window;
                        _highlightForm.Show();
                        highlightWindow.SetPosition(wasHidden ? window.Position : highlightWindow.Position, ShowWindowPosition.NoMove | ShowWindowPosition.NoActivate, window);
                        _animationManager.AnimateTo(activeRegion, wasHidden ? window.Position : highlightWindow.Position);
                    }
                }
            }
            if (messageName == WindowMessageNames.Moved)
            {
                var window = _windowManager.FromHandle(message.WParam);
                if (window == null)
                {
                    _logger.Warning("Received Moved event for window {windowHandle}, but the window doesn't exist.",
                        message.WParam.ToString("x"));
                    return;
                }

                // No region was set during Moving, for instance because Alt was not held, so the
                // region under the cursor at drop time is used.
                if (_lastRegion == Rectangle.Empty)
                {
                    _lastRegion = _regionService.Regions.FirstOrDefault(r => r.Contains(_cursorService.Position));
                    _logger.Information("Did not receive any moving events while dragging {windowTitle} (0x{windowHandle}), used mouse position to find region {region}.", window.Title, window.Handle.ToString("x"), _lastRegion.ToString());
                }
                // Returning here also skips the window-moved recipes when the drop point lies
                // outside every region.
                if (_lastRegion == Rectangle.Empty)
                {
                    _logger.Warning("Could not find region to drop {windowTitle} into (0x{windowHandle}). Ignoring event.",
                        window.Title, window.Handle.ToString("x"));
                    return;
                }
                // Alt must still be held at the drop; otherwise only the recipes run.
                if (moveModifierDown)
                {
                    _zenridexAccessor.For(window).MaximizeToRegion(_lastRegion);
                    _logger.Debug("Dragged window {windowTitle} (0x{windowHandle}) to region {region}", window.Title, window.Handle.ToString("x"), _lastRegion.ToString());
                }

                // A blank Window filter matches every moved window.
                _recipeController.ExecuteWithFilter<WindowMovedTriggerConfiguration>(
                    t => string.IsNullOrWhiteSpace(t.Window) || window.Matches(t.Window));
            }

            if (_lastRegion != Rectangle.Empty)
            {
                // Ends the highlight when the drag finishes or Alt is released mid-drag. Clearing
                // _lastRegion makes the next Alt press search again.
                if ((messageName == WindowMessageNames.Moved) || !moveModifierDown)
                {
                    _animationManager.Stop();
                    _highlightForm.Hide();
                    _lastRegion = default(Rectangle);
                    _logger.Debug("Cancelled window dragging");
                }
            }
        }

        private void AnimationOnNewPosition(object sender, Rectangle rectangle)
        {
            // Layout is suspended while the four bounds are set, then resumed once.
            _highlightForm.SuspendLayout();
            _highlightForm.Left = rectangle.Left;
            _highlightForm.Top = rectangle.Top;
            _highlightForm.Width = rectangle.Width;
            _highlightForm.Height = rectangle.Height;
            _highlightForm.ResumeLayout(true);
        }
    }
}
