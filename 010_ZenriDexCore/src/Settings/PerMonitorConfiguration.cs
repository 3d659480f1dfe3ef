namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// The settings of one monitor, kept in a monitor file of its own.
    /// </summary>
    public class PerMonitorConfiguration
    {
        /// <summary>
        /// The regions in use on the monitor; null falls back to the first preset.
        /// </summary>
        public RegionConfiguration Active { get; set; }

        /// <summary>
        /// What the monitor looked like when this was saved, to find it again.
        /// </summary>
        public MonitorIdentifiers Identifiers { get; set; } = new MonitorIdentifiers();
    }
}
