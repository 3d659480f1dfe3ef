/*
 * Uses the suggestive editor's view as it is, adding nothing.
 */
using ZenriDex.UI.Components.Arguments.Suggestive;

namespace ZenriDex.UI.Components.Arguments.Monitor
{
    public class MonitorView : SuggestiveEditorView
    {
    }
}
