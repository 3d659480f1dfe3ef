/*
 * Trigger registered as "network:disconnected", with the inherited Adapter string and no
 * summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("network:disconnected", Symbol.EthernetError, (PackIconModernKind)663)]
    public class NetworkDisconnectedTriggerConfiguration : NetworkTriggerConfigurationBase
    {
    }
}
