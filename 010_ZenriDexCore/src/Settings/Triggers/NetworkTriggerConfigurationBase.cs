/*
 * Abstract base that gives both network triggers their Adapter string.
 */
namespace ZenriDex.Core.Settings.Triggers
{
    public abstract class NetworkTriggerConfigurationBase : TriggerConfiguration
    {
        public string Adapter { get; set; }
    }
}
