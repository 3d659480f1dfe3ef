namespace ZenriDex.Core.Native.Windows.Imports
{
    /// <summary>
    /// The native RECT: edges, not a size. Field order matches the native layout.
    /// </summary>
    public struct NativeRectangle
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public NativeRectangle(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
