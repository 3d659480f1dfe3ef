/*
 * Placement of a window: flags, show state, minimized and maximized corner points, and its
 * normal-state rectangle.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public struct WindowPlacement
    {
        public int Length;
        public int Flags;
        public WindowShowStyle ShowCmd;
        public Point MinPosition;
        public Point MaxPosition;
        public NativeRectangle NormalPosition;
    }
}
