/*
 * Confirmation dialog with a title, text and two button captions. Confirm closes it with true.
 */
using ZenriDex.UI.Helpers.Dialogs;

namespace ZenriDex.UI.Components.Dialogs.Confirm
{
    /// <summary>
    /// Asks a question: true when confirmed, false when cancelled.
    /// </summary>
    public sealed class ConfirmDialogViewModel : DialogViewModel<bool>
    {
        public ConfirmDialogViewModel(string title, string text, string confirmText, string cancelText)
        {
            Title = title;
            Text = text;
            ConfirmText = confirmText;
            CancelText = cancelText;
            // CanCancel comes from the base dialog; this class has no cancel method of its own, so
            // cancelling is handled there.
            CanCancel = true;
        }

        public string Title { get; }

        public string Text { get; }

        public string ConfirmText { get; }

        public string CancelText { get; }

        public void Confirm() => Close(true);
    }
}
