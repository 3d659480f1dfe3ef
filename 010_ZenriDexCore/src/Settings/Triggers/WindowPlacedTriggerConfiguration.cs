/*
 * Trigger registered as "window:placed", inheriting the Window parameter; WindowTriggerSummarizer
 * appends the window to its display name.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:placed", Symbol.ClosePane, (PackIconModernKind)528, typeof(WindowTriggerSummarizer))]
    public class WindowPlacedTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
