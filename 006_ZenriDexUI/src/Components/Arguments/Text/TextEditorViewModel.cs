using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Text
{
    /// <summary>
    /// Free text, for any argument that no other editor takes.
    /// </summary>
    internal sealed class TextEditorViewModel : ArgumentEditorViewModel<ArgumentDefinition, string>
    {
        public TextEditorViewModel(ArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }
    }
}
