/*
 * Trigger registered as "window:shown", inheriting the Window parameter. It uses the same two
 * icons as "window:opened".
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:shown", Symbol.NewWindow, (PackIconModernKind)672, typeof(WindowTriggerSummarizer))]
    public class WindowShownTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
