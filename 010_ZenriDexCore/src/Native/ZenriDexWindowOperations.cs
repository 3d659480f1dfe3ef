/*
 * Moves, maximizes and restores one window within screen rectangles, and saves its earlier bounds
 * on the root owner so RestorePosition can return to them. Every move runs through
 * MoveToRectangleInternal, which wraps the change in size-move messages and turns transparency off
 * while it runs. A rectangle equal to a monitor's working area gets a real maximize. Any other
 * rectangle gets a plain move, a MaximizedToRegion tag and the window-placed recipes.
 */
using System;
using System.Drawing;
using System.Linq;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Native
{
    internal class ZenriDexWindowOperations : IZenriDexWindowOperations
    {
        private readonly ISystemWindow _window;
        private readonly IRecipeController _recipeController;
        private readonly ICompatibilityShimsManager _compatibilityShimsManager;

        public ZenriDexWindowOperations(ISystemWindow window, IRecipeController recipeController, ICompatibilityShimsManager compatibilityShimsManager)
        {
            _window = window;
            _recipeController = recipeController;
            _compatibilityShimsManager = compatibilityShimsManager;
        }

        public void MaximizeToRegion(Rectangle region)
        {
            // A real maximize happens only when the region equals the working area of the monitor
            // under its center. The compatibility flag stays set only until the using block ends.
            if (region == Monitor.FromPoint(region.GetCenter()).WorkingArea)
            {
                using (_compatibilityShimsManager.SetTemporaryFlag(_window, WindowProperties.CompatibilityIgnore))
                {
                    // The position is saved before the move, so the bounds recalled later are the
                    // ones from before the maximize.
                    StorePosition(_window.Position);
                    MoveToRectangleInternal(region);

                    _window.Show(WindowShowStyle.ShowMaximized);
                }
            }
            else
            {
                StorePosition(_window.Position);

                MoveToRectangleInternal(region);

                // The tag stores the region's hash, not its bounds. It marks which rectangle was
                // used but can't be turned back into that rectangle.
                _window.SetProperty(WindowProperties.MaximizedToRegion, region.GetHashCode());
                _recipeController.ExecuteWithFilter((WindowPlacedTriggerConfiguration t) => string.IsNullOrWhiteSpace(t.Window) || _window.Matches(t.Window));
            }
        }

        public void MoveToRectangle(Rectangle region)
        {
            MoveToRectangleInternal(region);
            // A plain move clears the region-maximized tag, and RestorePosition clears it too
            // because it goes through this method.
            _window.RemoveProperty(WindowProperties.MaximizedToRegion);
        }

        public void StorePosition(Rectangle position)
        {
            // The values are written on the root owner, where RecallPosition reads them, so
            // windows that share that root share one saved position.
            ISystemWindow rootOwner = _window.RootOwner;
            rootOwner.SetProperty(WindowProperties.PositionWidth, position.Width);
            rootOwner.SetProperty(WindowProperties.PositionHeight, position.Height);
            rootOwner.SetProperty(WindowProperties.PositionLeft, position.Left);
            rootOwner.SetProperty(WindowProperties.PositionTop, position.Top);
        }

        public void RestorePosition()
        {
            MoveToRectangle(RecallPosition());
            _recipeController.ExecuteWithFilter((WindowRestoredTriggerConfiguration t) => string.IsNullOrWhiteSpace(t.Window) || _window.Matches(t.Window));
        }

        /// <summary>
        /// Reads from the root owner, where StorePosition writes.
        /// </summary>
        private Rectangle RecallPosition()
        {
            ISystemWindow rootOwner = _window.RootOwner;
            return new Rectangle(rootOwner.GetProperty(WindowProperties.PositionLeft), rootOwner.GetProperty(WindowProperties.PositionTop), rootOwner.GetProperty(WindowProperties.PositionWidth), rootOwner.GetProperty(WindowProperties.PositionHeight));
        }

        private void MoveToRectangleInternal(Rectangle region)
        {
            using (_window.SetTemporaryProperty(WindowProperties.DisableTransparency, 1))
            {
                _window.PostMessage(WindowMessage.EnterSizeMove, IntPtr.Zero, IntPtr.Zero);

                // A maximized window is restored first, so it leaves the maximized state before it
                // is given explicit bounds.
                if (_window.IsMaximized())
                {
                    _window.Show(WindowShowStyle.Restore);
                }

                // The extra step runs only when monitors differ in horizontal DPI. For example,
                // one monitor at 96 and one at 144 give two distinct values.
                if (Monitor.AttachedMonitors.Select((Monitor m) => m.HorizontalDpi).Distinct().Count() > 1)
                {
                    // A region that spans two monitors fits inside neither, so this gives null and
                    // the extra step is skipped.
                    var regionMonitor = Monitor.AttachedMonitors.FirstOrDefault(m => m.Bounds.Contains(region));

                    if (regionMonitor != null)
                    {
                        if (!regionMonitor.Bounds.Contains(_window.Position))
                        {
                            // The 200×200 box has its top-left corner at the target monitor's
                            // center, so the window is already on that monitor before its final
                            // bounds are set.
                            Rectangle box = new Rectangle(regionMonitor.Bounds.GetCenter(), new Size(200, 200));
                            _window.SetPosition(box, ShowWindowPosition.NoSendChanging | ShowWindowPosition.NoZOrder);
                        }
                    }
                }

                _window.SetPosition(region, ShowWindowPosition.NoActivate | ShowWindowPosition.NoSendChanging | ShowWindowPosition.NoZOrder);
                _window.PostMessage(WindowMessage.ExitSizeMove, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
