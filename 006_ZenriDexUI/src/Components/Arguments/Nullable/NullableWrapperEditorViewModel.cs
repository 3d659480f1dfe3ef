using System;
using Caliburn.Micro;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Nullable
{
    /// <summary>
    /// An argument that may be left out: the editor of its value, and whether it has one.
    /// </summary>
    internal sealed class NullableWrapperEditorViewModel : ViewAware, IArgumentEditorViewModel
    {
        private readonly PropertyReference _reference;

        public NullableWrapperEditorViewModel(ArgumentDefinition definition, IArgumentEditorViewModel inner, PropertyReference reference)
        {
            Definition = definition;
            Inner = inner;
            _reference = reference;
            Inner.PropertyChanged += (sender, args) => NotifyOfPropertyChange(nameof(HasValue));
        }

        public ArgumentDefinition Definition { get; }

        public IArgumentEditorViewModel Inner { get; }

        /// <summary>
        /// Given a value, the argument takes the inner editor's (its type's default at first).
        /// </summary>
        public bool HasValue
        {
            get => _reference.RawValue != null;
            set
            {
                _reference.RawValue = value ? Inner.UntypedValue ?? Activator.CreateInstance(Definition.DataType) : null;
                NotifyOfPropertyChange(nameof(HasValue));
            }
        }

        public object UntypedValue => _reference.RawValue;

        public bool IsEnabled
        {
            get => Inner.IsEnabled;
            set => Inner.IsEnabled = value;
        }

        public int RowIndex { get; set; }

        public int ColumnIndex => 0;

        public int RowSpan => 1;

        public int ColumnSpan => 1;
    }
}
