/*
 * Adds In and Out to the planar directions; values 1 to 4 equal those of Direction.
 */
namespace ZenriDex.Core.Keyboard
{
    public enum Direction3D
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 3,
        Down = 4,
        In = 5,
        Out = 6
    }
}
