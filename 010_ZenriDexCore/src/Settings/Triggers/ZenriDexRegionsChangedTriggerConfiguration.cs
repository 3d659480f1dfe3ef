/*
 * Trigger registered as "zenridex:regions_changed", with no fields and no summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("zenridex:regions_changed", Symbol.Personalize, (PackIconModernKind)90)]
    public class ZenriDexRegionsChangedTriggerConfiguration : TriggerConfiguration
    {
    }
}
