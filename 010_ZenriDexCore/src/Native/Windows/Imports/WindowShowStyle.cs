namespace ZenriDex.Core.Native.Windows.Imports
{
    /// <summary>
    /// Native show commands, as passed to ShowWindow and reported in WindowPlacement.ShowCmd.
    /// </summary>
    public enum WindowShowStyle : uint
    {
        Hide = 0,
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Minimize = 6,
        Restore = 9
    }
}
