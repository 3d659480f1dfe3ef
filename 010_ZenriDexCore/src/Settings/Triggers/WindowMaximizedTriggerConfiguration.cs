/*
 * Trigger registered as "window:maximized". It inherits the Window parameter, and
 * WindowTriggerSummarizer appends that window to the display name.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:maximized", Symbol.ChromeMaximize, (PackIconModernKind)1212, typeof(WindowTriggerSummarizer))]
    public class WindowMaximizedTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
