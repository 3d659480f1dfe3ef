/*
 * Trigger registered as "virtualdesktop:changed"; it has no fields, so its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("virtualdesktop:changed", Symbol.Set, (PackIconModernKind)513)]
    public class VirtualDesktopChangedTriggerConfiguration : TriggerConfiguration
    {
    }
}
