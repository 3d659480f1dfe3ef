using ZenriDex.Native;

namespace ZenriDex.Windows
{
    #region UAC elevation status enum

    public enum UserAccountControlElevation
    {
        /// <summary>
        /// Zero means the process runs with the rights it was started with.
        /// </summary>
        AsInvoker = 0x0000,
        Deelevated = 0x0001
    }

    #endregion

    #region Platform enum     

    /// <summary>
    /// Bitness of the OS and installed components 
    /// </summary>
    public enum Bitness
    {
        /// <summary>
        /// Each value is the pointer width in bits, so a value cast to int gives 64 or 32.
        /// </summary>
        X64 = 64,
        X86 = 32
    }

    #endregion
}
