namespace ZenriDex.Core.Commands.Window
{
    /// <summary>
    /// The nine cells of a three-by-three grid, in reading order (as on the numeric keypad).
    /// </summary>
    public enum GridPosition
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }
}
