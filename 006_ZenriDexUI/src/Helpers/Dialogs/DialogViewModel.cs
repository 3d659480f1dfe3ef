using System.Threading.Tasks;
using Caliburn.Micro;

namespace ZenriDex.UI.Helpers.Dialogs
{
    /// <summary>
    /// A dialog that closes with a result of type T; cancelling (a Cancel button, allowed while
    /// CanCancel) closes it with the default value.
    /// </summary>
    public abstract class DialogViewModel<T> : PropertyChangedBase
    {
        private readonly TaskCompletionSource<T> _result = new TaskCompletionSource<T>();
        private bool _canCancel;

        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                _canCancel = value;
                NotifyOfPropertyChange(nameof(CanCancel));
            }
        }

        /// <summary>
        /// Completes with the result when the dialog closes.
        /// </summary>
        public Task<T> Result => _result.Task;

        public void Close(T result) => _result.TrySetResult(result);

        public void Cancel() => Close(default);
    }
}
