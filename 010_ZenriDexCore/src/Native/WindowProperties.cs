/*
 * Constant names for per-window properties: a maximized-to-region marker, four stored position
 * values, and several compatibility and transparency switches.
 */
namespace ZenriDex.Core.Native
{
    public static class WindowProperties
    {
        /// <summary>
        /// Unlike every other name here, this one lacks the ZENRIDEX_ prefix, so searching by
        /// prefix will not find it.
        /// </summary>
        public const string MaximizedToRegion = "MAXTOMIZED";
        /// <summary>
        /// These four names hold one saved rectangle between them, one int each, because
        /// ISystemWindow properties store a single int per name.
        /// </summary>
        public const string PositionWidth = "ZENRIDEX_WIDTH";
        public const string PositionHeight = "ZENRIDEX_HEIGHT";
        public const string PositionLeft = "ZENRIDEX_LEFT";
        public const string PositionTop = "ZENRIDEX_TOP";
        public const string CompatibilityNosubclass = "ZENRIDEX_NO_SUBCLASS";
        public const string CompatibilityIgnore = "ZENRIDEX_IGNORE";
        public const string CompatibilityNosnap = "ZENRIDEX_NO_SNAP";
        public const string CompatibilityEmulatesMaximize = "ZENRIDEX_EMULATE_MAXIMIZE";
        public const string CompatibilityUseMoveWindow = "ZENRIDEX_USE_MOVEWINDOW";
        public const string CompatibilityShimNotificationDisplayed = "ZENRIDEX_SHIM_NOTIFICATION_DISPLAYED";
        public const string DisableTransparency = "ZENRIDEX_DISABLE_TRANSPARENCY";
    }
}
