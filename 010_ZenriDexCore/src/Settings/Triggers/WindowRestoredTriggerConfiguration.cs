/*
 * Trigger registered as "window:restored". It inherits the Window parameter, and
 * WindowTriggerSummarizer appends that window to the display name.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:restored", Symbol.ChromeRestore, (PackIconModernKind)1214, typeof(WindowTriggerSummarizer))]
    public class WindowRestoredTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
