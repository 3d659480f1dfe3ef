/*
 * Wraps one native window by its handle. It exposes the window's geometry, title, class,
 * visibility, styles, placement, owning process, icons and ancestor windows. It can also show or
 * reposition the window, post or send messages to it, and keep named int properties on it. Two
 * wrappers can be compared through IEquatable.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Native.Windows
{
    public interface ISystemWindow : IEquatable<ISystemWindow>
    {
        IntPtr Handle { get; }

        /// <summary>
        /// Setting Position gives only the rectangle; use SetPosition to pass show flags and a
        /// z-order anchor as well.
        /// </summary>
        Rectangle Position { get; set; }

        Rectangle ClientRectangle { get; }

        string Title { get; }

        string WindowClass { get; }

        bool Visible { get; }

        WindowStyles Styles { get; set; }

        ExtendedWindowStyles ExtendedStyles { get; set; }

        WindowPlacement Placement { get; }

        Process Process { get; }

        Icon Icon { get; }

        Icon SmallIcon { get; }

        ISystemWindow Parent { get; }

        ISystemWindow Root { get; }

        ISystemWindow RootOwner { get; }

        void Show(WindowShowStyle style);

        void SetPosition(Rectangle rectangle, ShowWindowPosition flags, ISystemWindow behindWindow = null);

        /// <summary>
        /// Overload that takes a raw handle as the z-order anchor when no wrapped window is at
        /// hand.
        /// </summary>
        void SetPosition(Rectangle rectangle, ShowWindowPosition flags, IntPtr behindWindow);

        bool IsVisibleOnScreen();

        /// <summary>
        /// PostMessage returns nothing and SendMessage returns an IntPtr result. Both accept a raw
        /// number or a WindowMessage value, and wParam and lParam default to zero.
        /// </summary>
        void PostMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));

        void PostMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));

        IntPtr SendMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));

        IntPtr SendMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr));

        /// <summary>
        /// Each named property holds one int; GetProperty reads it back by the same name and
        /// RemoveProperty deletes it.
        /// </summary>
        void SetProperty(string name, int value);

        int GetProperty(string name);

        void RemoveProperty(string name);
    }
}
