/*
 * Takes over the text editor's view as it is, adding nothing.
 */
using ZenriDex.UI.Components.Arguments.Text;

namespace ZenriDex.UI.Components.Arguments.Int
{
    public class IntEditorView : TextEditorView
    {
    }
}
