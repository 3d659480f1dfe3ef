namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Direction in which a layout is arranged; the enum's order sets its underlying values.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// A layout arranged from left to right, or vice-versa.
        /// </summary>
        Horizontal,

        /// <summary>
        /// A layout arranged from up to down. or vice-versa.
        /// </summary>
        Vertical,
    }
}
