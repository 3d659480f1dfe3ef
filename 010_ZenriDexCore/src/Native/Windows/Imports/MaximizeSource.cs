namespace ZenriDex.Core.Native.Windows.Imports
{
    /// <summary>
    /// What the hook saw when it posted ZenriDexMaximize; it travels in the message's LParam.
    /// </summary>
    public enum MaximizeSource
    {
        /// <summary>
        /// The window was asked to maximize through its system command (maximize button or menu).
        /// </summary>
        SystemCommand = 0,

        /// <summary>
        /// The hook took a user's gesture on a window that draws its own frame for a maximize.
        /// </summary>
        UserAction = 1
    }
}
