using System;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Defines what shapes the mouse aligns to when the mouse is being dragged.
    /// When no shapes are selected, <see cref="None"/> is assumed.
    /// </summary>
    [Flags]
    public enum SnapTo
    {
        /// <summary>
        /// Do not align at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// Snap to windows.
        /// </summary>
        Window = 0b0001,

        /// <summary>
        /// Snap to predefined regions.
        /// </summary>
        Region = 0b0010,

        /// <summary>
        /// Snap to whole screens.
        /// </summary>
        Screen = 0b0100,
    }
}
