/*
 * Snap settings: which edges windows snap to, screen and window by default, and a snap distance in
 * pixels that defaults to 10.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
    public class SnapConfiguration
    {
        /// <summary>
        /// The read-only collection can only be changed by assigning a new collection.
        /// </summary>
        [DisplayName("Snap to")]
        [Description("Which edges should windows snap to?")]
        public IReadOnlyCollection<SnapTo> To { get; set; } = new ReadOnlyCollection<SnapTo>(new List<SnapTo>
        {
            SnapTo.Screen, SnapTo.Window
        });

        [Description("Snap distance in pixel")]
        public int Distance { get; set; } = 10;
    }
}
