/*
 * Puts a dialog into the owner's window and waits for it to finish. The window comes from the
 * owner's view, the DialogContainer is the first one found below it, and a view located and bound
 * for the dialog model fills it.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using ZenriDex.UI.Controls;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Helpers.Dialogs
{
    /// <summary>
    /// Shows the dialog's view in the DialogContainer of the owner's window until the dialog closes.
    /// </summary>
    public sealed class DialogManager : IDialogManager
    {
        public async Task<T> ShowDialog<T>(DialogViewModel<T> dialog, object owner)
        {
            // The owner must be view-aware, and its view must be a DependencyObject; otherwise the
            // casts throw.
            var window = Window.GetWindow((DependencyObject)((IViewAware)owner).GetView());
            var container = VisualTreeHelper2.FindChild<DialogContainer>(window);
            var view = ViewLocator.LocateForModel(dialog, container, null);
            ViewModelBinder.Bind(dialog, view, null);
            container.Dialog = (Control)view;
            try
            {
                return await dialog.Result;
            }
            finally
            {
                // The view comes off the container whether the result arrives or the await throws.
                container.Dialog = null;
            }
        }
    }
}
