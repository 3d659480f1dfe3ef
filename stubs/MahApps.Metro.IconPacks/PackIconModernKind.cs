// Stand-in for the MahApps.Metro.IconPacks package, which NuGet does not serve here (and whose
// WPF controls do not run here): only the enum PackIconModernKind, with the members that ZenriDex
// names. Numeric casts such as (PackIconModernKind)486 keep their numbers.
namespace MahApps.Metro.IconPacks
{
    public enum PackIconModernKind
    {
        None = 0,
        ArrangeSendY,
        ArrowDown,
        ArrowExpand,
        ArrowExpandIn,
        ArrowLargeUp,
        ArrowUp,
        Close,
        FocusTargetMove,
        FoldedMap,
        FormatPilcrow,
        Globe,
        Graph,
        Highlight,
        HomeExpand,
        Key,
        ListBox,
        Manage,
        MonitorMultiple,
        MoveResizeArrowHorizontal,
        PageCornerFolded,
        Pin,
        RadioButtonOff,
        Refresh,
        RefreshCycle,
        ScreenCastOn,
        Settings,
        ShapeMeasure,
        Shield,
        Target,
        Tiles,
        ViewGlasses,
    }
}
