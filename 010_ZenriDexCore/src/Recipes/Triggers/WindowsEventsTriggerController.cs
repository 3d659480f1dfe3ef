/*
 * Runs recipes when the Windows session is locked or unlocked, listening to the static
 * SystemEvents.SessionSwitch event.
 */
using Microsoft.Win32;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Recipes.Triggers
{
    public class WindowsEventsTriggerController : IEventDrivenService
    {
        private readonly IRecipeController _recipeController;

        public WindowsEventsTriggerController(IRecipeController recipeController)
        {
            _recipeController = recipeController;
            SystemEvents.SessionSwitch += OnSessionSwitch;
        }

        public void Dispose()
        {
            // SystemEvents is static, so the handler must be removed or this instance stays
            // referenced.
            SystemEvents.SessionSwitch -= OnSessionSwitch;
        }

        private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // Only lock and unlock are acted on; other reasons, such as logon or remote connect,
            // fall through and run nothing.
            switch (e.Reason)
            {
                case SessionSwitchReason.SessionLock:
                    _recipeController.Execute<WindowsLockedTriggerConfiguration>();
                    break;

                case SessionSwitchReason.SessionUnlock:
                    _recipeController.Execute<WindowsUnlockedTriggerConfiguration>();
                    break;
            }
        }
    }
}
