/*
 * Runs window-shown recipes for the window in WParam when a trigger's parsed window search matches
 * it. Unlike the created handler, it does not wait: an unknown, ignored or invisible window is
 * dropped at once.
 */
using System.Windows.Forms;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Core.Shims;

namespace ZenriDex.Companion.MessageHandlers
{
    class ShowWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly IRecipeController _recipeController;
        private readonly ICompatibilityShimsManager _shimsManager;

        public ShowWindowMessageHandler(ISystemWindowManager windowManager, IRecipeController recipeController, ICompatibilityShimsManager shimsManager) : base(WindowMessageNames.Shown)
        {
            _windowManager = windowManager;
            _recipeController = recipeController;
            _shimsManager = shimsManager;
        }

        protected override async void ActInternal(string messageName, Message message)
        {
            // Skips the window lookup when no recipe uses a window-shown trigger.
            if (!_recipeController.HasTrigger<WindowShownTriggerConfiguration>())
                return;

            var window = _windowManager.FromHandle(message.WParam);
            // Ignored windows include the drag highlight form registered by
            // DragWindowMessageHandler.
            if (window == null || _shimsManager.IsIgnoredWindow(window))
                return;

            if (!window.Visible)
                return;

            await _recipeController.ExecuteWithFilter<WindowShownTriggerConfiguration>(
                c => SystemWindowSearch.Parse(c.Window).Matches(window));
        }
    }
}
