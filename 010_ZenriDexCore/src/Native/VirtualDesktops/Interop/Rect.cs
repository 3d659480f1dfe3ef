/*
 * A rectangle stored as its four edge coordinates rather than as a position plus a size.
 */
namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    internal struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
