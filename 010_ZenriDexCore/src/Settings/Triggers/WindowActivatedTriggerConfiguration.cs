/*
 * Trigger registered as "window:activated". It inherits the Window parameter, and
 * WindowTriggerSummarizer appends that window to the display name.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:activated", Symbol.OpenPane, (PackIconModernKind)462, typeof(WindowTriggerSummarizer))]
    public class WindowActivatedTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
