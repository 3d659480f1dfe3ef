/*
 * Two-integer size for interop, with X and Y as its two dimensions.
 */
namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    internal struct Size
    {
        public int X;
        public int Y;
    }
}
