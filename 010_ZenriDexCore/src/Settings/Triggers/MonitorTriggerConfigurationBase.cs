/*
 * Abstract base that gives the three monitor triggers their Monitor string.
 */
namespace ZenriDex.Core.Settings.Triggers
{
    public abstract class MonitorTriggerConfigurationBase : TriggerConfiguration
    {
        public string Monitor { get; set; }
    }
}
