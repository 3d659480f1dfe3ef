namespace ZenriDex.Native
{
    #region Pointapi struct

    /// <summary>
    /// A service struct used to transfer screen coordinates.
    /// </summary>
    public struct Pointapi
    {
        /// <summary>
        /// Two plain ints, laid out like the Win32 POINT so it can sit inside WindowPlacement.
        /// </summary>
        public int X;
        public int Y;
    }

    #endregion
}
