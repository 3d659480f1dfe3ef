/*
 * Trigger registered as "monitor:connected", with the inherited Monitor string and no summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("monitor:connected", Symbol.TVMonitor, (PackIconModernKind)634)]
    public class MonitorConnectedTriggerConfiguration : MonitorTriggerConfigurationBase
    {
    }
}
