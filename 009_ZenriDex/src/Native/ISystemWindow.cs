/*
 * Abstracts a native window behind its handle. It exposes read-only state such as title, class,
 * styles, placement, owning process and icons, plus a settable Position and links to the parent
 * and root windows. It also offers operations to show, move and reposition the window, to message
 * it, and to attach named integer properties.
 */
using System;
using System.Diagnostics;
using System.Drawing;

namespace ZenriDex.Native
{
    public interface ISystemWindow
    {
        #region Properties

        IntPtr Handle { get; }
        System.Drawing.Rectangle Position { get; set; }
        System.Drawing.Rectangle ClientRectangle { get; }
        string Title { get; }
        string WindowClass { get; }
        bool Visible { get; }
        WindowStyles Styles { get; }
        WindowPlacement Placement { get; }
        Process Process { get; }
        Icon Icon { get; }
        Icon SmallIcon { get; }

        ISystemWindow Parent { get; }
        ISystemWindow Root { get; }

        #endregion

        void Show(WindowShowStyle style);
        void Move(Rectangle rectangle);
        void SetPosition(Rectangle rectangle, ShowWindowPosition flags, ISystemWindow behindWindow = null);
        /// <summary>
        /// Post variants return nothing, while Send variants return an IntPtr result. Each takes
        /// either a raw uint code or a WindowMessage, and both parameters default to zero.
        /// </summary>
        void PostMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));
        void PostMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));
        IntPtr SendMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));
        IntPtr SendMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));

        void SetProperty(string name, int value);
        int GetProperty(string name);
        void RemoveProperty(string name);
    }
}
