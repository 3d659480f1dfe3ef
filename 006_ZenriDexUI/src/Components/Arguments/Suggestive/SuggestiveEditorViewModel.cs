/*
 * Text editor with suggestions. By default the suggestions are the keys of the definition's
 * suggestion map.
 */
using System.Collections.Generic;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Suggestive
{
    /// <summary>
    /// Text with the values that the definition suggests.
    /// </summary>
    internal class SuggestiveEditorViewModel : ArgumentEditorViewModel<ArgumentDefinition, string>
    {
        public SuggestiveEditorViewModel(ArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }

        /// <summary>
        /// The definition must implement ISuggestiveArgumentDefinition, or this cast throws;
        /// subclasses override the property to supply their own list.
        /// </summary>
        public virtual IEnumerable<string> Suggestions => ((ISuggestiveArgumentDefinition)Definition).Suggestions.Keys;
    }
}
