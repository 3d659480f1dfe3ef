namespace ZenriDex.Core.Commands.UI
{
    /// <summary>
    /// Opens and closes the windows of the user interface.
    /// </summary>
    public interface IWindowController
    {
        void Open(UIWindow window);

        void Close(UIWindow window);
    }
}
