/*
 * Int editor; all of its behaviour comes from the base, typed as int.
 */
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Int
{
    internal sealed class IntEditorViewModel : ArgumentEditorViewModel<IntArgumentDefinition, int>
    {
        public IntEditorViewModel(IntArgumentDefinition definition, PropertyReference<int> reference) : base(definition, reference)
        {
        }
    }
}
