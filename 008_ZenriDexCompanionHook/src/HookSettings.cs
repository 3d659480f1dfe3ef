/*
 * Groups the hook's options in a mutable struct of public fields: a modifier key, snapping,
 * transparency while moving, and disabled areas.
 */
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Companion.Hook
{
    internal struct HookSettings
    {
        public int ModifierKey;
        public bool PassiveModeEnabled;
        public bool AnimateTransparencyWhenMoving;
        public byte MoveTransparency;
        public int SnapRange;
        public bool SnapToWindows;
        /// <summary>
        /// Stored apart from SnapRectangles; nothing here keeps it equal to the array's length.
        /// </summary>
        public uint SnapRectangleCount;
        public NativeRectangle[] SnapRectangles;
        public uint DisabledAreaCount;
        public NativeRectangle[] DisabledAreas;
    }
}
