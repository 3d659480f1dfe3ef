namespace ZenriDex.Core.Native.Windows.Imports
{
    /// <summary>
    /// The native POINT, passed by value to calls such as MonitorFromPoint.
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public static explicit operator Point(System.Drawing.Point point) => new Point { X = point.X, Y = point.Y };
    }
}
