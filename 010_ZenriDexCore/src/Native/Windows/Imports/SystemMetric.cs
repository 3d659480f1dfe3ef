/*
 * Index values for querying system metrics such as screen, frame, icon, cursor and virtual-screen
 * sizes. Several names share a number: FixedFrameWidth and DialogFrameWidth are both 7, and
 * SizeFrameWidth and WindowFrameWidth are both 32. Formatting such a value may print either name,
 * and one switch cannot list both as cases, since duplicate case labels do not compile.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum SystemMetric
    {
        /// <summary>
        /// These two cover the primary monitor only; the VirtualScreen values further down describe
        /// the whole desktop across all monitors.
        /// </summary>
        PrimaryScreenWidth = 0,
        PrimaryScreenHeight = 1,
        HorizontalScrollBarWidth = 2,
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
        /// <summary>
        /// The members are not in numeric order: MouseWheelPresent is 75 here, while MousePresent
        /// at 19 appears much further down.
        /// </summary>
        MouseWheelPresent = 75,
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
        /// These four aliases repeat the numbers of DialogFrame (7, 8) and WindowFrame (32, 33).
        /// </summary>
        FixedFrameWidth = 7,
        FixedFrameHeight = 8,
        SizeFrameWidth = 32,
        SizeFrameHeight = 33,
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
        MousePresent = 19,
        /// <summary>
        /// Left and Top can be negative when a monitor lies left of or above the primary one.
        /// </summary>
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
        /// MetricsOther, Metrics2000 and MetricsNT reuse 76, 83 and 88; the first two collide with
        /// VirtualScreenLeft and FocusRectangleWidth.
        /// </summary>
        MetricsOther = 76,
        Metrics2000 = 83,
        MetricsNT = 88,
        /// <summary>
        /// These three sit far above the rest, at 0x1000 and up, so code must not assume the values
        /// form one small contiguous range.
        /// </summary>
        RemoteSession = 0x1000,
        ShuttingDown = 0x2000,
        RemoteControl = 0x2001
    }
}
