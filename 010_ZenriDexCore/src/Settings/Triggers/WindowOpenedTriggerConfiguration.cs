/*
 * Trigger registered as "window:opened", inheriting the Window parameter. It uses the same two
 * icons as "window:shown".
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("window:opened", Symbol.NewWindow, (PackIconModernKind)672, typeof(WindowTriggerSummarizer))]
    public class WindowOpenedTriggerConfiguration : WindowTriggerConfigurationBase
    {
    }
}
