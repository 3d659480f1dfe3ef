using System.Drawing;
using System.Windows.Interop;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.UI.Controls;

namespace ZenriDex.UI.Extensions
{
    public static class FluentWindowExtensions
    {
        /// <summary>
        /// Once the window has loaded (and has a handle), puts it among the topmost windows, without
        /// moving, sizing or activating it.
        /// </summary>
        public static void MakeTopmostOnLoad(this FluentWindow window, ISystemWindowManager windowManager)
        {
            window.Loaded += (sender, args) => windowManager
                .FromHandle(new WindowInteropHelper(window).Handle)
                .SetPosition(Rectangle.Empty, ShowWindowPosition.NoActivate | ShowWindowPosition.NoMove | ShowWindowPosition.NoSize,
                    new System.IntPtr((int)WindowHandle.Topmost));
        }
    }
}
