/*
 * Combinable bit flags for snapping to windows, regions or screens.
 */
using System;

namespace ZenriDex.Snap
{
    [Flags]
    public enum SnapEdges
    {
        None = 0,
        Window = 1,
        Region = 2,
        Screen = 4
    }
}
