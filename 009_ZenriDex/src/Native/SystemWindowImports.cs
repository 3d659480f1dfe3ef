/*
 * Enumerations mirroring Win32 constants: flags for walking to a window's ancestor, commands for
 * stepping through the window list, and offsets for reading a window's id and styles. It also
 * holds the choice, state, revocation and UI settings used to fill a WinTrust verification
 * request.
 */
using ZenriDex.SelfTest;
using ZenriDex.Windows;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace ZenriDex.Native
{
    #region User32

    public enum GetAncestorFlag
    {
        GetParent = 1,
        GetRoot = 2,
        GetRootOwner = 3
    }

    public enum GetWindowCommand : uint
    {
        GW_HWNDFIRST = 0,
        GW_HWNDLAST = 1,
        GW_HWNDNEXT = 2,
        GW_HWNDPREV = 3,
        GW_OWNER = 4,
        GW_CHILD = 5,
        GW_ENABLEDPOPUP = 6
    }

    /// <summary>
    /// The negative values are the fixed offsets GetWindowLong takes for built-in slots, not
    /// indexes into extra window memory.
    /// </summary>
    public enum GetWindowLongIndex
    {
        Id = -12,
        Style = -16,
        ExtendedStyle = -20
    }

    #endregion

    #region WinTrust structures

    internal enum WinTrustDataUIChoice : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }

    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    internal enum WinTrustDataChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }

    internal enum WinTrustDataStateAction : uint
    {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }

    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0,
        Install = 1
    }

    #endregion
}
