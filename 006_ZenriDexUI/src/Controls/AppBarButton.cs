using System.Windows.Controls;

namespace ZenriDex.UI.Controls
{
    /// <summary>
    /// A button of a window's command bar; it looks like a plain button.
    /// </summary>
    public class AppBarButton : Button
    {
    }
}
