/*
 * Holds window behavior settings: passive mode, snap options and transparency while moving. The
 * DisplayName and Description attributes supply text for showing them.
 */
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
    [DisplayName("Window behavior")]
    public class BehaviorConfiguration
    {
        [DisplayName("Passive mode")]
        [Description("When in passive mode, window maximize events will only be intercepted by ZenriDex when the Shift key is held down.")]
        public bool PassiveMode { get; set; }

        /// <summary>
        /// Starts as a new instance, so Snap is not null on a freshly built object.
        /// </summary>
        public SnapConfiguration Snap { get; set; } = new SnapConfiguration();

        /// <summary>
        /// Defaults to true, while PassiveMode starts false.
        /// </summary>
        [DisplayName("Transparent windows when moving")]
        [Description("ZenriDex can make windows partially transparent when they are moving or resizing.")]
        public bool TransparentWindowsWhenMoving { get; set; } = true;
    }
}
