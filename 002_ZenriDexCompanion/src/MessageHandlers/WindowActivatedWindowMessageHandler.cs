/*
 * Runs recipes when the hook reports a window activation. The window is looked up from the
 * message's WParam. Each recipe with a window-activated trigger whose Window pattern is blank or
 * matches that window is executed. Repeats are filtered by remembering the last handle, lParam and
 * tick.
 */
using System;
using System.Windows.Forms;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Companion.MessageHandlers
{
    public class WindowActivatedWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _systemWindowManager;
        private readonly IRecipeController    _recipeController;

        /// <summary>
        /// Starts with the construction time, so a message with a zero handle and zero lParam
        /// within 500 ms of construction is dropped.
        /// </summary>
        private (IntPtr hWnd, IntPtr lParam, int time) _lastActivated = (IntPtr.Zero, IntPtr.Zero, Environment.TickCount);

        public WindowActivatedWindowMessageHandler(ISystemWindowManager systemWindowManager, IRecipeController recipeController)
            : base(WindowMessageNames.Activated)
        {
            _systemWindowManager = systemWindowManager;
            _recipeController    = recipeController;
        }

        protected override void ActInternal(string messageName, Message message)
        {
            // Environment.TickCount is in milliseconds. Repeated notifications for the same window
            // with the same lParam within 500 ms are dropped.
            var shouldActOnMessage = _lastActivated.time + 500 < Environment.TickCount || _lastActivated.hWnd != message.WParam || _lastActivated.lParam != message.LParam;
            if (shouldActOnMessage)
            {
                var window = _systemWindowManager.FromHandle(message.WParam);
                // An unknown handle runs nothing but is still recorded below, so its repeats are
                // suppressed too.
                if (window != null)
                {
                    _recipeController.ExecuteWithFilter<WindowActivatedTriggerConfiguration>(t => String.IsNullOrWhiteSpace(t.Window) || window.Matches(t.Window));
                }

                _lastActivated = (message.WParam, message.LParam, Environment.TickCount);
            }
        }
    }
}
