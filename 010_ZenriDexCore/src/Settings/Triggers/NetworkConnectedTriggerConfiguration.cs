/*
 * Trigger registered as "network:connected", with the inherited Adapter string and no summarizer.
 */
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("network:connected", Symbol.Ethernet, (PackIconModernKind)662)]
    public class NetworkConnectedTriggerConfiguration : NetworkTriggerConfigurationBase
    {
    }
}
