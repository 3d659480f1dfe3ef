/*
 * Left and right neighbour desktops; the values start at 3, so default(AdjacentDesktop) is not a
 * named member.
 */
namespace ZenriDex.Core.Native.VirtualDesktops
{
    internal enum AdjacentDesktop
    {
        LeftDirection = 3,
        RightDirection = 4
    }
}
