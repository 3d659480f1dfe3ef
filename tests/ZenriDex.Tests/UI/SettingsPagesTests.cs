/*
 * Checks that a configuration change made in the core part reaches the UI part's error reporting
 * page as a PropertyChanged notification for Enabled.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Settings;
using ZenriDex.UI.Components.Settings.ErrorReporting;

namespace ZenriDex.Tests.UI
{
    /// <summary>The UI process's view models, which load without WPF, as its container makes them.</summary>
    public class SettingsPagesTests : HubTestBase
    {
        [Fact]
        public async Task ErrorReportingPageRaisesEnabledWhenTheSettingChanges()
        {
            var core = await Start(ApplicationPart.Core);
            var ui = await Start(ApplicationPart.UserInterface, c => c.Singleton<ISettingsPage, ErrorReportingViewModel>());
            var page = (ErrorReportingViewModel)ui.GetAllInstances<ISettingsPage>().Single();
            var raised = new TaskCompletionSource<bool>();
            // Completes only on a notification for Enabled while its value is false; TrySetResult
            // tolerates repeated events.
            page.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(page.Enabled) && !page.Enabled)
                    raised.TrySetResult(true);
            };

            // The change is made through the core's configuration manager, not the UI's, so the
            // notification has to travel between the two parts.
            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.ErrorReporting.Enabled = false);

            await Bounded(raised.Task);
        }
    }
}
