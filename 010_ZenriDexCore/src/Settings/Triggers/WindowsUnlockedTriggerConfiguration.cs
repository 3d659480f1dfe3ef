/*
 * Trigger registered as "windows:unlocked"; its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("windows:unlocked", Symbol.Unlock, (PackIconModernKind)1162)]
    public class WindowsUnlockedTriggerConfiguration : TriggerConfiguration
    {
    }
}
