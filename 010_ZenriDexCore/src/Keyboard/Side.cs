/*
 * Sides of a rectangle; None is the zero default.
 */
namespace ZenriDex.Core.Keyboard
{
    public enum Side
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4
    }
}
