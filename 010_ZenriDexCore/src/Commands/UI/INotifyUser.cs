namespace ZenriDex.Core.Commands.UI
{
    /// <summary>
    /// Shows the user a message, such as a balloon of the tray icon.
    /// </summary>
    public interface INotifyUser
    {
        void ShowMessage(string title, string text, Severity severity);
    }
}
