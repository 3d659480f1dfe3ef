using System.Threading.Tasks;

namespace ZenriDex.UI.Helpers.Dialogs
{
    /// <summary>
    /// Shows a dialog over the window of its owner (a view model that has a view) and gives the
    /// dialog's result once it closes.
    /// </summary>
    public interface IDialogManager
    {
        Task<T> ShowDialog<T>(DialogViewModel<T> dialog, object owner);
    }
}
