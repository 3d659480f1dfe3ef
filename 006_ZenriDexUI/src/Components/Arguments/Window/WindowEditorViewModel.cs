using System.Collections.Generic;
using ZenriDex.Core.Commands;
using ZenriDex.UI.Components.Arguments.Suggestive;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Window
{
    /// <summary>
    /// A window, with the titles and classes of the open ones suggested.
    /// </summary>
    internal sealed class WindowEditorViewModel : SuggestiveEditorViewModel
    {
        public WindowEditorViewModel(WindowArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }

        public override IEnumerable<string> Suggestions => ((WindowArgumentDefinition)Definition).Suggestions.Keys;
    }
}
