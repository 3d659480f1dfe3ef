/*
 * Runs window-opened recipes when a new window appears. It waits for the created handle to resolve
 * and for the window to turn visible, polling each in 100 ms steps. It then runs every
 * opened-trigger whose window search matches.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Core.Shims;

namespace ZenriDex.Companion.MessageHandlers
{
    class CreateWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly IRecipeController _recipeController;
        private readonly ICompatibilityShimsManager _shimsManager;

        public CreateWindowMessageHandler(ISystemWindowManager windowManager, IRecipeController recipeController, ICompatibilityShimsManager shimsManager) : base(WindowMessageNames.Created)
        {
            _windowManager = windowManager;
            _recipeController = recipeController;
            _shimsManager = shimsManager;
        }

        protected override async void ActInternal(string messageName, Message message)
        {
            // Skips all lookups and waiting when no recipe uses a window-opened trigger.
            if (!_recipeController.HasTrigger<WindowOpenedTriggerConfiguration>())
                return;

            var window = _windowManager.FromHandle(message.WParam);

            int count = 0;
            // Each retry is followed by a 100 ms delay, so a window found on the third retry has
            // waited 300 ms, and ten retries cap the wait near one second.
            while (window == null && count < 10)
            {
                window = _windowManager.FromHandle(message.WParam);
                await Task.Delay(100);
                count++;
            }

            // Ignored windows, such as the drag highlight form, are dropped before the visibility
            // wait.
            if (window == null || _shimsManager.IsIgnoredWindow(window))
                return;

            count = 0;
            while (!window.Visible && count < 10)
            {
                await Task.Delay(100);
                count++;
            }

            if (!window.Visible)
                return;

            await _recipeController.ExecuteWithFilter<WindowOpenedTriggerConfiguration>(
                c => SystemWindowSearch.Parse(c.Window).Matches(window));
        }
    }
}
