/*
 * Trigger registered as "zenridex:started"; its JSON holds only "type".
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("zenridex:started", Symbol.Play, (PackIconModernKind)243)]
    public class ZenriDexStartedTriggerConfiguration : TriggerConfiguration
    {
    }
}
