/*
 * Trigger registered as "window:moved", inheriting the Window parameter; WindowTriggerSummarizer
 * appends the window to its display name.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:moved", Symbol.SIPMove, (PackIconModernKind)277, typeof(WindowTriggerSummarizer))]
    public class WindowMovedTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
