using System.Collections.Generic;

namespace ZenriDex.UI.Helpers.Dialogs
{
    /// <summary>
    /// A dialog that closes with the choice made from a list, once one is made.
    /// </summary>
    public abstract class ChoiceDialogViewModel<T> : DialogViewModel<T> where T : class
    {
        private T _selected;

        protected ChoiceDialogViewModel(ICollection<T> choices)
        {
            Choices = choices;
            CanCancel = true;
        }

        public ICollection<T> Choices { get; }

        public T Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                NotifyOfPropertyChange(nameof(Selected));
                NotifyOfPropertyChange(nameof(CanConfirm));
            }
        }

        public bool CanConfirm => Selected != null;

        public void Confirm() => Close(Selected);
    }
}
