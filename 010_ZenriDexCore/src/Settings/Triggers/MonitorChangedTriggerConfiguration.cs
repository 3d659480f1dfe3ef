/*
 * Trigger registered as "monitor:changed", with the inherited Monitor string and no summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("monitor:changed", Symbol.TVMonitorSelected, (PackIconModernKind)640)]
    public class MonitorChangedTriggerConfiguration : MonitorTriggerConfigurationBase
    {
    }
}
