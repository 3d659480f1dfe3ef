/*
 * Runs window-maximized recipes when a SystemMaximize message arrives, matching each trigger's
 * window filter against the window in WParam. Unlike MaximizeWindowMessageHandler, it never moves
 * or resizes the window.
 */
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings.Triggers;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    class SystemMaximizeWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly IRecipeController _recipeController;

        public SystemMaximizeWindowMessageHandler(ISystemWindowManager windowManager, IRecipeController recipeController)
            : base(WindowMessageNames.SystemMaximize)
        {
            _windowManager = windowManager;
            _recipeController = recipeController;
        }

        protected override void ActInternal(string messageName, Message message)
        {
            // Looked up once, with no retry.
            var window = _windowManager.FromHandle(message.WParam);
            // A blank window filter matches every window without evaluating window; a window that
            // no longer exists matches no other filter.
            _recipeController.ExecuteWithFilter<WindowMaximizedTriggerConfiguration>(
                t => string.IsNullOrWhiteSpace(t.Window) || window != null && window.Matches(t.Window));
        }
    }
}
