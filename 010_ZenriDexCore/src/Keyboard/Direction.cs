/*
 * Four planar directions, with None (zero) meaning no direction.
 */
namespace ZenriDex.Core.Keyboard
{
    public enum Direction
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 3,
        Down = 4
    }
}
