/*
 * Wraps a window handle and reads or changes that window through NativeMethods on each call.
 * Nothing is cached, so values can differ between reads. Equality and hashing go by handle, so two
 * wrappers of one handle are equal. Ancestors come back through SystemWindowManager.Current.
 * IsVisibleOnScreen combines that manager's window list, rectangle subtraction and
 * Monitor.AttachedMonitors to decide whether any part of the window can be seen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Native.Windows
{
    /// <summary>
    /// One native window, known by its handle; every member asks the system afresh.
    /// </summary>
    public class SystemWindow : ISystemWindow
    {
        /// <summary>
        /// The handle is not checked, so a wrapper can be made for any value.
        /// </summary>
        public SystemWindow(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public Rectangle Position
        {
            get
            {
                NativeMethods.GetWindowRect(Handle, out var rectangle);
                return Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
            }
            // Moves and sizes the window without changing its z-order or activating it.
            set => SetPosition(value, ShowWindowPosition.NoZOrder | ShowWindowPosition.NoActivate);
        }

        public Rectangle ClientRectangle
        {
            get
            {
                NativeMethods.GetClientRect(Handle, out var rectangle);
                // Client coordinates start at 0,0, so Width and Height give the client area's
                // size.
                return Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
            }
        }

        public string Title
        {
            get
            {
                // One more than the text length leaves room for the terminating null; a
                // 5-character title gets capacity 6.
                var title = new StringBuilder(NativeMethods.GetWindowTextLength(Handle) + 1);
                NativeMethods.GetWindowText(Handle, title, title.Capacity);
                return title.ToString();
            }
        }

        public string WindowClass
        {
            get
            {
                // 256 is the longest class name the system registers.
                var className = new StringBuilder(257);
                NativeMethods.GetClassName(Handle, className, className.Capacity);
                return className.ToString();
            }
        }

        public bool Visible => NativeMethods.IsWindowVisible(Handle);

        public WindowStyles Styles
        {
            // Reads and writes the whole style word, so changing one flag means reading it,
            // altering it and writing it back.
            get => (WindowStyles)NativeMethods.GetWindowLong(Handle, GetWindowLongIndex.Style);
            set => NativeMethods.SetWindowLong(Handle, GetWindowLongIndex.Style, (int)value);
        }

        public ExtendedWindowStyles ExtendedStyles
        {
            get => (ExtendedWindowStyles)NativeMethods.GetWindowLong(Handle, GetWindowLongIndex.ExtendedStyle);
            set => NativeMethods.SetWindowLong(Handle, GetWindowLongIndex.ExtendedStyle, (int)value);
        }

        public WindowPlacement Placement
        {
            get
            {
                // GetWindowPlacement expects Length to be set to the structure's size before the
                // call.
                var placement = new WindowPlacement { Length = Marshal.SizeOf(typeof(WindowPlacement)) };
                NativeMethods.GetWindowPlacement(Handle, ref placement);
                return placement;
            }
        }

        /// <summary>
        /// Null once the owning process has ended.
        /// </summary>
        public Process Process
        {
            get
            {
                // The process id is read first and then resolved. If that process has ended,
                // GetProcessById throws ArgumentException and null is returned.
                NativeMethods.GetWindowThreadProcessId(Handle, out var processId);
                try
                {
                    return Process.GetProcessById((int)processId);
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Null when the window answers the icon request with no handle.
        /// </summary>
        public Icon Icon => GetIcon(IconSize.Big);

        public Icon SmallIcon => GetIcon(IconSize.Small);

        /// <summary>
        /// Each of these passes the handle that GetAncestor returns to
        /// SystemWindowManager.Current.FromHandle.
        /// </summary>
        public ISystemWindow Parent => GetAncestor(GetAncestorFlag.GetParent);

        public ISystemWindow Root => GetAncestor(GetAncestorFlag.GetRoot);

        public ISystemWindow RootOwner => GetAncestor(GetAncestorFlag.GetRootOwner);

        public void Show(WindowShowStyle style) => NativeMethods.ShowWindow(Handle, style);

        /// <summary>
        /// A null behindWindow passes IntPtr.Zero as the insert-after handle.
        /// </summary>
        public void SetPosition(Rectangle rectangle, ShowWindowPosition flags, ISystemWindow behindWindow = null)
            => SetPosition(rectangle, flags, behindWindow?.Handle ?? IntPtr.Zero);

        public void SetPosition(Rectangle rectangle, ShowWindowPosition flags, IntPtr behindWindow)
            => NativeMethods.SetWindowPos(Handle, behindWindow, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, flags);

        /// <summary>
        /// True when some part of the window is on a monitor and not hidden by a visible window
        /// above it in z-order.
        /// </summary>
        public bool IsVisibleOnScreen()
        {
            // Hidden or minimized windows count as not visible, without checking what covers them.
            if (!Visible || Styles.HasFlag(WindowStyles.Minimize))
            {
                return false;
            }

            // Starts with the whole window rectangle and removes each cover in turn.
            IEnumerable<Rectangle> uncovered = new[] { Position };
            // Windows listed before this one in the manager's list are taken as those above it.
            // Invisible ones are skipped because they cover nothing.
            foreach (var above in SystemWindowManager.Current.Windows.TakeWhile(w => !Equals(w)).Where(w => w.Visible))
            {
                var cover = above.Position;
                // ToList fixes each pass's pieces before the next cover is applied, instead of
                // building a chain of deferred queries.
                uncovered = uncovered.SelectMany(r => Subtract(r, cover)).ToList();
            }

            // Visible when any leftover piece meets any attached monitor's bounds; a window that
            // is fully covered or fully off-screen gives false.
            return uncovered.Any(r => Monitor.AttachedMonitors.Any(m => m.Bounds.IntersectsWith(r)));
        }

        public void PostMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr))
            => NativeMethods.PostMessage(Handle, message, wParam, lParam);

        public void PostMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr))
            => PostMessage((uint)message, wParam, lParam);

        public IntPtr SendMessage(uint message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr))
            => NativeMethods.SendMessage(Handle, message, wParam, lParam);

        public IntPtr SendMessage(WindowMessage message, IntPtr wParam = default(IntPtr), IntPtr lParam = default(IntPtr))
            => SendMessage((uint)message, wParam, lParam);

        /// <summary>
        /// The int is stored as the property's pointer-sized value, and GetProperty reads it back
        /// with ToInt32.
        /// </summary>
        public void SetProperty(string name, int value) => NativeMethods.SetProp(Handle, name, new IntPtr(value));

        /// <summary>
        /// Zero when the window has no such property.
        /// </summary>
        public int GetProperty(string name) => NativeMethods.GetProp(Handle, name).ToInt32();

        public void RemoveProperty(string name) => NativeMethods.RemoveProp(Handle, name);

        /// <summary>
        /// Any ISystemWindow with the same handle is equal, whatever its class.
        /// </summary>
        public bool Equals(ISystemWindow other) => other != null && other.Handle == Handle;

        public override bool Equals(object obj) => Equals(obj as ISystemWindow);

        public override int GetHashCode() => Handle.GetHashCode();

        private Icon GetIcon(IconSize size)
        {
            // The icon size goes in WParam, and the reply is an icon handle or zero.
            var icon = SendMessage(WindowMessage.GetIcon, new IntPtr((int)size));
            return icon == IntPtr.Zero ? null : Icon.FromHandle(icon);
        }

        private ISystemWindow GetAncestor(GetAncestorFlag flag)
            => SystemWindowManager.Current.FromHandle(NativeMethods.GetAncestor(Handle, flag));

        /// <summary>
        /// The parts of rectangle that cover leaves uncovered: up to four bands around it.
        /// </summary>
        private static IEnumerable<Rectangle> Subtract(Rectangle rectangle, Rectangle cover)
        {
            // Only the overlap matters; with no overlap, the rectangle comes back whole.
            var inner = Rectangle.Intersect(rectangle, cover);
            if (inner.IsEmpty)
            {
                return new[] { rectangle };
            }

            // Top and bottom bands span the full width, while left and right bands span only the
            // overlap's height, so no two pieces overlap. Take rectangle 0,0–100,100 and cover
            // 50,50–150,150: the overlap is 50,50–100,100. The top band 0,0–100,50 and the left
            // band 0,50–50,100 remain. The bottom and right bands have zero size and are dropped.
            return new[]
            {
                Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Right, inner.Top),
                Rectangle.FromLTRB(rectangle.Left, inner.Bottom, rectangle.Right, rectangle.Bottom),
                Rectangle.FromLTRB(rectangle.Left, inner.Top, inner.Left, inner.Bottom),
                Rectangle.FromLTRB(inner.Right, inner.Top, rectangle.Right, inner.Bottom)
            }.Where(r => r.Width > 0 && r.Height > 0);
        }
    }
}
