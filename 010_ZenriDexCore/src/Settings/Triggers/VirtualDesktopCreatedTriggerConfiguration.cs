/*
 * Trigger registered as "virtualdesktop:created"; it has no fields, so its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("virtualdesktop:created", Symbol.Set, (PackIconModernKind)512)]
    public class VirtualDesktopCreatedTriggerConfiguration : TriggerConfiguration
    {
    }
}
