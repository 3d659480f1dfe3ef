namespace ZenriDex.Core.Native.Windows
{
    public enum IconSize
    {
        /// <summary>
        /// Values match the native icon size codes.
        /// </summary>
        Big = 0,
        Small = 1,
        Small2 = 2
    }
}
