/*
 * Base of the typed argument editors. Value reads and writes the property reference directly, so
 * the editor keeps no copy of its own, and each write raises Value's change notification. It also
 * carries an enabled flag and a grid cell that is fixed at column zero with single spans; only the
 * row can be set.
 */
using Caliburn.Micro;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments
{
    /// <summary>
    /// An editor of a value of type TValue, which it reads and writes through its property reference.
    /// </summary>
    internal abstract class ArgumentEditorViewModel<TDefinition, TValue> : ViewAware, IArgumentEditorViewModel
        where TDefinition : ArgumentDefinition
    {
        /// <summary>
        /// Editors start enabled.
        /// </summary>
        private bool _isEnabled = true;

        protected ArgumentEditorViewModel(TDefinition definition, PropertyReference<TValue> reference)
        {
            Definition = definition;
            Reference = reference;
        }

        public TDefinition Definition { get; }

        ArgumentDefinition IArgumentEditorViewModel.Definition => Definition;

        public TValue Value
        {
            get => Reference.Value;
            set
            {
                Reference.Value = value;
                NotifyOfPropertyChange(nameof(Value));
            }
        }

        /// <summary>
        /// The reference's raw value, untyped, for callers that do not know TValue.
        /// </summary>
        public object UntypedValue => Reference.RawValue;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                NotifyOfPropertyChange(nameof(IsEnabled));
            }
        }

        public int RowIndex { get; set; }

        public int ColumnIndex => 0;

        public int RowSpan => 1;

        public int ColumnSpan => 1;

        protected PropertyReference<TValue> Reference { get; }
    }
}
