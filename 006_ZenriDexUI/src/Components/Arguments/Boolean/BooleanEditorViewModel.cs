/*
 * Boolean editor; it adds nothing to the base, which reads and writes the bool through the
 * reference.
 */
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Boolean
{
    internal sealed class BooleanEditorViewModel : ArgumentEditorViewModel<BoolArgumentDefinition, bool>
    {
        public BooleanEditorViewModel(BoolArgumentDefinition definition, PropertyReference<bool> reference) : base(definition, reference)
        {
        }
    }
}
