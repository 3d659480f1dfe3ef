/*
 * Positioning flags combined with bitwise OR; for example, NoMove | NoSize is 0x0002 | 0x0001 =
 * 0x0003.
 */
using System;

namespace ZenriDex.Core.Native.Windows.Imports
{
    [Flags]
    public enum ShowWindowPosition : uint
    {
        AsyncWindowPos = 0x4000,
        DeferErase = 0x2000,
        /// <summary>
        /// DrawFrame and FrameChanged share 0x0020, as NoOwnerZOrder and NoReposition share 0x0200,
        /// so formatting a value may print either name.
        /// </summary>
        DrawFrame = 0x0020,
        FrameChanged = 0x0020,
        HideWindow = 0x0080,
        NoActivate = 0x0010,
        NoCopyBits = 0x0100,
        NoMove = 0x0002,
        NoOwnerZOrder = 0x0200,
        NoRedraw = 0x0008,
        NoReposition = 0x0200,
        NoSendChanging = 0x0400,
        NoSize = 0x0001,
        NoZOrder = 0x0004,
        ShowWindow = 0x0040
    }
}
