/*
 * Uses the suggestive editor's view as it is, adding nothing.
 */
using ZenriDex.UI.Components.Arguments.Suggestive;

namespace ZenriDex.UI.Components.Arguments.Window
{
    public class WindowEditorView : SuggestiveEditorView
    {
    }
}
