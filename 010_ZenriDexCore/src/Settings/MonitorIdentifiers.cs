namespace ZenriDex.Core.Settings
{
    public class MonitorIdentifiers
    {
        public string DeviceName { get; set; }

        public string LocationIdentifier { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The virtual desktop's id, and its index as a fallback when the id changed.
        /// </summary>
        public string VirtualDesktop { get; set; }

        public int VirtualDesktopNumber { get; set; }
    }
}
