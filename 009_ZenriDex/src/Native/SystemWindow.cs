using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;

namespace ZenriDex.Native
{
    #region IconSize enum

    public enum IconSize
    {
        Big,
        Small,
        Small2
    }

    #endregion

    #region SystemMetric enum

    /// <summary>
    /// Values are the Win32 GetSystemMetrics indexes, so they must not be renumbered; gaps such as
    /// 24 to 27 and 64 to 66 are left out.
    /// </summary>
    public enum SystemMetric
    {
        PrimaryScreenWidth = 0,

        PrimaryScreenHeight = 1,

        VerticalScrollBarWidth = 2,

        HorizontalScrollBarHeight = 3,

        CaptionAreaHeight = 4,

        WindowBorderWidth = 5,

        WindowBorderHeight = 6,

        DialogFrameWidth = 7,

        DialogFrameHeight = 8,

        ThumbBoxHeight = 9,

        ThumbBoxWidth = 10,

        IconWidth = 11,

        IconHeight = 12,

        CursorWidth = 13,

        CursorHeight = 14,

        MenuItemHeight = 15,

        FullScreenWindowWidth = 16,

        FullScreenWindowHeight = 17,

        KanjiWindowHeight = 18,

        MousePresent = 19,

        VerticalScrollBarArrowHeight = 20,

        VerticalScrollBarArrowWidth = 21,

        Debug = 22,

        MouseButtonsReversed = 23,

        MinimumWindowWidth = 28,

        MinimumWindowHeight = 29,

        CaptionButtonWidth = 30,

        CaptionButtonHeight = 31,

        WindowFrameWidth = 32,

        WindowFrameHeight = 33,

        MinimumTrackingWidth = 34,

        MinimumTrackingHeight = 35,

        DoubleClickAreaWidth = 36,

        DoubleClickAreaHeight = 37,

        GridCellIconWidth = 38,

        GridCellIconHeight = 39,

        DropDownMenuAlignment = 40,

        PenComputingExtensions = 41,

        SupportsDoubleByteCharacterSets = 42,

        MouseButtonCount = 43,

        /// <summary>
        /// Aliases share a number with another member, so a switch over this enum cannot list both
        /// names.
        /// </summary>
        FixedFrameWidth = DialogFrameWidth,

        FixedFrameHeight = DialogFrameHeight,

        SizeFrameWidth = WindowFrameWidth,

        SizeFrameHeight = WindowFrameHeight,

        Security = 44,

        Edge3DWidth = 45,

        Edge3DHeight = 46,

        GridCellMinimizedWidth = 47,

        GridCellMinimizedHeight = 48,

        SmallIconWidth = 49,

        SmallIconHeight = 50,

        SmallCaptionHeight = 51,

        SmallCaptionButtonWidth = 52,

        SmallCaptionButtonHeight = 53,

        MenuBarButtonWidth = 54,

        MenuBarButtonHeight = 55,

        MinimizedWindowArrange = 56,

        MinimizedWindowWidth = 57,

        MinimizedWindowHeight = 58,

        MaximumWindowWidth = 59,

        MaximumWindowHeight = 60,

        MaximumMaximizedWindowWidth = 61,

        MaximumMaximizedWindowHeight = 62,

        Network = 63,

        StartMode = 67,

        DragWidth = 68,

        DragHeight = 69,

        ShowSounds = 70,

        MenuItemCheckmarkWidth = 71,

        MenuItemCheckmarkHeight = 72,

        SlowMachine = 73,

        MideastLanguageSupport = 74,

        MouseWheelPresent = 75,

        VirtualScreenLeft = 76,

        VirtualScreenTop = 77,

        VirtualScreenWidth = 78,

        VirtualScreenHeight = 79,

        MonitorCount = 80,

        SameDisplayFormat = 81,

        InputManagerEnabled = 82,

        FocusRectangleWidth = 83,

        FocusRectangleHeight = 84,

        TabletPC = 86,

        MediaCenterPC = 87,

        /// <summary>
        /// These three are counts of metrics rather than metrics, and 76 and 83 repeat
        /// VirtualScreenLeft and FocusRectangleWidth.
        /// </summary>
        MetricsOther = 76,

        Metrics2000 = 83,

        MetricsNT = 88,

        /// <summary>
        /// Values from 0x1000 up are separate flag queries, not part of the running index range.
        /// </summary>
        RemoteSession = 0x1000,

        ShuttingDown = 0x2000,

        RemoteControl = 0x2001
    }

    #endregion

    #region WinVerifyTrustResult enum

    /// <summary>
    /// Win32 HRESULT codes held as uint, so the high bit does not turn them negative; only zero
    /// means the file was verified.
    /// </summary>
    public enum WinVerifyTrustResult : uint
    {
        Success = 0,
        ProviderUnknown = 0x800b0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
    }

    #endregion

    /// <summary>
    /// Numbers are the Win32 WM_ message codes and are passed to PostMessage and SendMessage as
    /// they are.
    /// </summary>
    public enum WindowMessage : uint
    {
        DisplayChange = 0x007E,
        /// <summary>
        /// An application changes a system parameter (setting or preference), 
        /// such as font, desktop pattern, or Control Panel settings. 
        /// The lParam parameter is a pointer to a string that specifies the name of the parameter originating the message. 
        /// For example, WM_WININICHANGE generated by Control Panel App would have "Control Panel\Desktop" as lParam. 
        /// This parameter should be IntPtr.Zero if all system-wide parameters were set. 
        /// If your application cannot use the changed information, pass the string to the GetProfileXXX functions so they can update their cache of system information.
        /// </summary>
        SettingChange = 0x001A,
        GetIcon = 0x007F,
        /// <summary>
        /// EnterSizeMove and ExitSizeMove bracket a user drag or resize, so code can tell a user
        /// move from its own moves.
        /// </summary>
        EnterSizeMove = 0x0231,
        ExitSizeMove = 0x0232
    }
}
