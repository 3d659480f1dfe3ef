/*
 * Wraps the shell's virtual desktops behind a managed class. The first read of IsSupported runs
 * Connect once through a Lazy, which fills the static manager, view collection and notification
 * service that the other members use; a field stays null if Connect fails before setting it. Each
 * instance holds one native desktop and its Id. Current, All, Next and Previous make new wrappers
 * on every read, so equality goes by Id. The shell's notifications come in through
 * VirtualDesktopNotification, which calls the internal Raise methods, and only while
 * EnableRaisingEvents is true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZenriDex.Core.Native.VirtualDesktops.Interop;

namespace ZenriDex.Core.Native.VirtualDesktops
{
    /// <summary>
    /// The shell's virtual desktops (Windows 10), reached through its COM services. Check
    /// IsSupported before any other member.
    /// </summary>
    public class VirtualDesktop
    {
        private static readonly Guid ImmersiveShell = new Guid("C2F03A33-21F5-47FA-B4BB-156362A2F239");
        private static readonly Guid ManagerService = new Guid("C5E0CDCA-7B6E-41B2-9FC4-D93975CC467B");
        private static readonly Guid NotificationService = new Guid("A501FDEC-4A09-464C-AE4E-1B9C21B84918");
        /// <summary>
        /// The Lazy runs Connect only once and keeps its result, so a false result is not retried.
        /// </summary>
        private static readonly Lazy<bool> Connected = new Lazy<bool>(Connect);

        private static IVirtualDesktopManagerInternal _manager;
        private static IApplicationViewCollection _views;
        private static IVirtualDesktopNotificationService _notifications;
        /// <summary>
        /// Zero means no notification sink is registered, and EnableRaisingEvents uses it as its
        /// flag.
        /// </summary>
        private static uint _notificationCookie;

        private readonly IVirtualDesktop _desktop;

        internal VirtualDesktop(IVirtualDesktop desktop)
        {
            _desktop = desktop;
            // Read once here, so Equals and GetHashCode need no further COM calls.
            Id = desktop.GetId();
        }

        public static event EventHandler<VirtualDesktopEventArgs> Created;

        public static event EventHandler<VirtualDesktopFallbackEventArgs> Destroyed;

        public static event EventHandler<VirtualDesktopCurrentChangedEventArgs> CurrentChanged;

        /// <summary>
        /// False where the shell offers no virtual desktop service, as before Windows 10 or off
        /// Windows.
        /// </summary>
        public static bool IsSupported => Connected.Value;

        /// <summary>
        /// Each read makes a new wrapper, so compare the results with Equals, not by reference.
        /// </summary>
        public static VirtualDesktop Current => new VirtualDesktop(_manager.GetCurrentDesktop());

        /// <summary>
        /// In the order the shell shows them.
        /// </summary>
        public static IList<VirtualDesktop> All
        {
            get
            {
                _manager.GetDesktops(out var desktops);
                desktops.GetCount(out var count);
                var all = new List<VirtualDesktop>();
                // IVirtualDesktop's interface id, taken from its Guid attribute, tells GetAt which
                // interface to return each item as. GetAt takes the id by ref, so it needs a
                // local.
                var id = typeof(IVirtualDesktop).GUID;
                for (var i = 0; i < count; i++)
                {
                    desktops.GetAt(i, ref id, out var desktop);
                    all.Add(new VirtualDesktop((IVirtualDesktop)desktop));
                }

                return all;
            }
        }

        /// <summary>
        /// Events are raised only while this is true.
        /// </summary>
        public static bool EnableRaisingEvents
        {
            get => _notificationCookie != 0;
            set
            {
                // Setting true twice registers only one sink, and setting false while unregistered
                // does nothing.
                if (value && _notificationCookie == 0)
                {
                    _notificationCookie = _notifications.Register(new VirtualDesktopNotification());
                }
                else if (!value && _notificationCookie != 0)
                {
                    _notifications.Unregister(_notificationCookie);
                    _notificationCookie = 0;
                }
            }
        }

        public Guid Id { get; }

        /// <summary>
        /// Null when this is the last desktop.
        /// </summary>
        public VirtualDesktop Next => GetAdjacent(AdjacentDesktop.RightDirection);

        /// <summary>
        /// Null when this is the first desktop.
        /// </summary>
        public VirtualDesktop Previous => GetAdjacent(AdjacentDesktop.LeftDirection);

        /// <summary>
        /// Throws ArgumentOutOfRangeException when there is no desktop at that index.
        /// </summary>
        public static VirtualDesktop FromIndex(int index) => All[index];

        /// <summary>
        /// Looks up the shell's view for the window handle, then asks the manager to move that view
        /// to this wrapper's desktop.
        /// </summary>
        public void MoveWindow(IntPtr handle)
        {
            _views.GetViewForHwnd(handle, out var view);
            _manager.MoveViewToDesktop(view, _desktop);
        }

        public void Switch() => _manager.SwitchDesktop(_desktop);

        /// <summary>
        /// Two wrappers of the same desktop are equal, for example Current read twice.
        /// </summary>
        public override bool Equals(object obj) => obj is VirtualDesktop other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// The sender is null because the events are static.
        /// </summary>
        internal static void RaiseCreated(VirtualDesktop desktop)
            => Created?.Invoke(null, new VirtualDesktopEventArgs(desktop));

        internal static void RaiseDestroyed(VirtualDesktop destroyed, VirtualDesktop fallback)
            => Destroyed?.Invoke(null, new VirtualDesktopFallbackEventArgs(destroyed, fallback));

        internal static void RaiseCurrentChanged(VirtualDesktop oldDesktop, VirtualDesktop newDesktop)
            => CurrentChanged?.Invoke(null, new VirtualDesktopCurrentChangedEventArgs(oldDesktop, newDesktop));

        /// <summary>
        /// GetAdjacentDesktop keeps its HRESULT. Zero means a desktop was found; any other value
        /// gives null, as with Next on the last desktop.
        /// </summary>
        private VirtualDesktop GetAdjacent(AdjacentDesktop direction)
            => _manager.GetAdjacentDesktop(_desktop, direction, out var desktop) == 0 ? new VirtualDesktop(desktop) : null;

        private static bool Connect()
        {
            // Off Windows NT, COM activation is not tried at all.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return false;
            }

            try
            {
                // Creates the shell object from its CLSID and asks it for three services. A
                // COMException or InvalidCastException at any step drops to the catch, so
                // IsSupported reads false; fields set before the failure keep their values. Other
                // exceptions are not caught.
                var shell = (IServiceProvider10)Activator.CreateInstance(Type.GetTypeFromCLSID(ImmersiveShell));
                _manager = (IVirtualDesktopManagerInternal)QueryService(shell, ManagerService, typeof(IVirtualDesktopManagerInternal));
                // The view collection is requested with its own interface id as the service id.
                _views = (IApplicationViewCollection)QueryService(shell, typeof(IApplicationViewCollection).GUID, typeof(IApplicationViewCollection));
                _notifications = (IVirtualDesktopNotificationService)QueryService(shell, NotificationService, typeof(IVirtualDesktopNotificationService));
                return true;
            }
            catch (Exception exception) when (exception is COMException || exception is InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the Guids into locals because QueryService takes them by ref.
        /// </summary>
        private static object QueryService(IServiceProvider10 shell, Guid service, Type type)
        {
            var id = type.GUID;
            return shell.QueryService(ref service, ref id);
        }
    }
}
