// Stand-in for Caliburn.Micro's WPF platform (Caliburn.Micro.Platform), which NuGet does not serve
// here: the window manager. It shows a view model in its view, wrapped in a window unless the view is
// one (EnsureWindow, which a program overrides to make its own windows, given the context that
// the caller passes), titled by the model's
// DisplayName; the model is activated before the window shows and deactivated (closed) when the
// window has closed.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        Task ShowWindowAsync(object rootModel, object context = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual async Task ShowWindowAsync(object rootModel, object context = null)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            ViewModelBinder.Bind(rootModel, view, context);
            var window = EnsureWindow(rootModel, view, context);
            window.DataContext = rootModel;
            if (rootModel is IHaveDisplayName && BindingOperations.GetBinding(window, Window.TitleProperty) == null)
            {
                window.SetBinding(Window.TitleProperty, nameof(IHaveDisplayName.DisplayName));
            }

            if (rootModel is IDeactivate deactivate)
            {
                window.Closed += (s, e) => deactivate.DeactivateAsync(true);
            }

            if (rootModel is IActivate activate)
            {
                await activate.ActivateAsync();
            }

            window.Show();
        }

        protected virtual Window EnsureWindow(object model, object view, object context) =>
            view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
    }
}
