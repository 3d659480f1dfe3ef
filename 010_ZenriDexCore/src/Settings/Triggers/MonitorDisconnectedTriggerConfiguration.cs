/*
 * Trigger registered as "monitor:disconnected", with the inherited Monitor string and no
 * summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("monitor:disconnected", Symbol.DisconnectDisplay, (PackIconModernKind)635)]
    public class MonitorDisconnectedTriggerConfiguration : MonitorTriggerConfigurationBase
    {
    }
}
