/*
 * Trigger registered as "windows:locked"; its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("windows:locked", Symbol.Lock, (PackIconModernKind)575)]
    public class WindowsLockedTriggerConfiguration : TriggerConfiguration
    {
    }
}
