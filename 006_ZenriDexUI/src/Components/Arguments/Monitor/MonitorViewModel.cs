using ZenriDex.Core.Commands;
using ZenriDex.UI.Components.Arguments.Suggestive;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Monitor
{
    /// <summary>
    /// A monitor, with the attached ones suggested.
    /// </summary>
    internal sealed class MonitorViewModel : SuggestiveEditorViewModel
    {
        public MonitorViewModel(MonitorArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }
    }
}
