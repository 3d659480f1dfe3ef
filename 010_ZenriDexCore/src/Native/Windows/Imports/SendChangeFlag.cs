/*
 * Flags for a settings change: zero sends nothing, and setting both bits gives 3.
 */
using System;

namespace ZenriDex.Core.Native.Windows.Imports
{
    [Flags]
    public enum SendChangeFlag
    {
        DontSend = 0,
        UpdateINIFile = 1,
        SendChange = 2
    }
}
