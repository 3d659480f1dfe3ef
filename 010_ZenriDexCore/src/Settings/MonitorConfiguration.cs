namespace ZenriDex.Core.Settings
{
    public class MonitorConfiguration
    {
        /// <summary>
        /// How a monitor is named when its regions are stored.
        /// </summary>
        public MonitorIdSelectionMethod IdSelection { get; set; }

        /// <summary>
        /// Whether each virtual desktop keeps its own regions; null when the user never chose.
        /// </summary>
        public bool? VirtualDesktop { get; set; }
    }
}
