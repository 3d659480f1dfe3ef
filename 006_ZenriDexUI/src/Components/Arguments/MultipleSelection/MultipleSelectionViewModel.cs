/*
 * Edits a set of keys that is stored as a string array. Each suggestion of the definition becomes
 * an Option, and that Option's IsSelected reads and rewrites the editor's array.
 */
using System.Collections.Generic;
using System.Linq;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.MultipleSelection
{
    /// <summary>
    /// Any number of the suggested values, each switched on or off.
    /// </summary>
    internal sealed class MultipleSelectionViewModel : ArgumentEditorViewModel<MultipleSelectionArgumentDefinition, string[]>
    {
        public MultipleSelectionViewModel(MultipleSelectionArgumentDefinition definition, PropertyReference<string[]> reference) : base(definition, reference)
        {
        }

        /// <summary>
        /// Built anew on each read: one option for each suggestion, keyed by its key and titled by
        /// its value.
        /// </summary>
        public IEnumerable<Option> Options => Definition.Suggestions.Select(s => new Option(this, s.Key, s.Value)).ToList();

        public sealed class Option
        {
            private readonly MultipleSelectionViewModel _editor;
            private readonly string _key;

            public Option(MultipleSelectionViewModel editor, string key, string title)
            {
                _editor = editor;
                _key = key;
                Title = title;
            }

            public string Title { get; }

            public bool IsSelected
            {
                // A null array counts as nothing selected.
                get => _editor.Value?.Contains(_key) ?? false;
                set
                {
                    // Removes every copy of the key, then appends it once when selecting; for
                    // example, with [a, b], selecting a gives [b, a] and deselecting a gives [b].
                    var others = (_editor.Value ?? new string[0]).Where(k => k != _key);
                    _editor.Value = (value ? others.Concat(new[] { _key }) : others).ToArray();
                }
            }
        }
    }
}
