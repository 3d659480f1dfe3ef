namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Specifies how to identify a monitor in the settings file.
    /// </summary>
    public enum MonitorIdSelectionMethod : int
    {
        /// <summary>
        /// Ids in the form of "Monitor {index}", e.g. "Monitor 1", "Monitor 2", etc.
        /// </summary>
        Numbered = 0,

        /// <summary>
        /// Ids are synthesized from monitor properties such as EDID data or resolution + scaling factor.
        /// Monitors that look alike have the same id.
        /// </summary>
        ByProperties = 1,

        /// <summary>
        /// EDID serial numbers. Monitors that were not shipped with valid EDID data at the factory are not supported.
        /// </summary>
        SerialNumber = 2,
    }
}
