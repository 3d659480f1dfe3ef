/*
 * Trigger registered as "virtualdesktop:deleted"; it has no fields, so its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("virtualdesktop:deleted", Symbol.Set, (PackIconModernKind)521)]
    public class VirtualDesktopDeletedTriggerConfiguration : TriggerConfiguration
    {
    }
}
