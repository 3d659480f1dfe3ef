/*
 * Handles a Restore message by clearing the window's MaximizedToRegion tag and running
 * window-restored recipes whose window filter is blank or matches.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings.Triggers;
using Serilog;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    public class RestoreWindowMessageHandler : WindowMessageHandlerBase
    {
        private readonly ISystemWindowManager _systemWindowManager;
        private readonly IRecipeController _recipeController;
        private readonly ILogger _logger;

        /// <summary>
        /// The logger is optional; every log call below uses ?., so null is accepted.
        /// </summary>
        public RestoreWindowMessageHandler(ISystemWindowManager systemWindowManager, IRecipeController recipeController, ILogger logger = null)
            : base(WindowMessageNames.Restore)
        {
            _systemWindowManager = systemWindowManager;
            _recipeController = recipeController;
            _logger = logger;
        }

        protected override void ActInternal(string messageName, Message message)
        {
            var window = _systemWindowManager.FromHandle(message.WParam);
            if (window != null)
            {
                _logger?.Debug("Received window restored message for {Window}.", window.Title);

                // Clearing the tag makes the next Maximize message fit the window to a region
                // again instead of restoring it.
                window.RemoveProperty(WindowProperties.MaximizedToRegion);

                _recipeController.ExecuteWithFilter<WindowRestoredTriggerConfiguration>(t =>
                    string.IsNullOrWhiteSpace(t.Window) || window.Matches(t.Window));
            }
            else
            {
                // Unknown handles are only logged, and no recipes run.
                _logger?.Information("Received 'window restored' message, but window handle {Handle} was not a valid window.", message.WParam);
            }
        }
    }
}
