/*
 * Turns a borderless WPF window into one whose caption buttons, title bar and drag area come from
 * its control template. The constructor removes the system caption, and the Loaded handler then
 * connects to the template's named parts. The caption buttons change WindowState or close the
 * window, and a right-click on the title bar opens the system menu. A Win32 message hook reports
 * the drag handle's area as caption, so Windows moves the window when it is dragged there.
 * IsClosing blocks further close requests while a close is under way, and the mouse back button
 * runs GoBackCommand.
 */
namespace ZenriDex.UI.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shell;
    using Core.Native.Windows;
    using Helpers;
    using IntPtr = System.IntPtr;

    public class FluentWindow : Window
    {
        /// <summary>
        /// In this class AllowMaximize and AllowMinimize are read only when the system menu is
        /// shown; the caption buttons do not check them.
        /// </summary>
        public static readonly DependencyProperty AllowMaximizeProperty = DependencyProperty.Register(nameof(AllowMaximize), typeof(bool), typeof(FluentWindow),
            new PropertyMetadata(true));

        public static readonly DependencyProperty AllowMinimizeProperty = DependencyProperty.Register(nameof(AllowMinimize), typeof(bool), typeof(FluentWindow),
            new PropertyMetadata(true));

        public static readonly DependencyProperty GoBackCommandProperty = DependencyProperty.Register(nameof(GoBackCommand), typeof(ICommand), typeof(FluentWindow));

        public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register(nameof(ShowTitle), typeof(bool), typeof(FluentWindow),
            new PropertyMetadata(true));

        /// <summary>
        /// Both brush defaults have alpha 0, so they are fully transparent until a style or caller
        /// sets them.
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty = DependencyProperty.Register(nameof(TitleBackground), typeof(Brush), typeof(FluentWindow),
            new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))));

        public static readonly DependencyProperty OverlayBrushProperty = DependencyProperty.Register(nameof(OverlayBrush), typeof(Brush), typeof(FluentWindow),
            new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))));

        public static readonly DependencyProperty OpaqueWhenInactiveProperty = DependencyProperty.Register(nameof(OpaqueWhenInactive), typeof(bool), typeof(FluentWindow),
            new PropertyMetadata(true));

        /// <summary>
        /// Set once a close has been accepted and cleared after the window has closed. Because it
        /// is a dependency property, templates and bindings can react to it.
        /// </summary>
        public static readonly DependencyProperty IsClosingProperty = DependencyProperty.Register(nameof(IsClosing), typeof(bool), typeof(FluentWindow),
            new PropertyMetadata(false));

        /// <summary>
        /// These are the standard Win32 hit-test message and the return value meaning "title bar",
        /// which HwndSourceHook uses.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;

        private const int HTCAPTION = 0x0002;

        /// <summary>
        /// Template element whose on-screen bounds form the draggable area. It is read on every
        /// hit-test message.
        /// </summary>
        private FrameworkElement _dragHandle;

        static FluentWindow()
        {
            // The template, with the parts named below, is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FluentWindow), new FrameworkPropertyMetadata(typeof(FluentWindow)));
        }

        public FluentWindow()
        {
            // Template lookups and the HWND are only available after the window has loaded, so all
            // wiring to the template and to Win32 waits for this event.
            Loaded += WindowLoaded;
            MouseDown += OnMouseDown;

            ResizeMode = ResizeMode.CanResizeWithGrip;

            WindowStyle = WindowStyle.None;

            // A CaptionHeight of 0 means WindowChrome supplies no drag strip of its own; dragging
            // works only through the WM_NCHITTEST hook over the drag handle.
            var chrome = new WindowChrome
            {
                CaptionHeight = 0,
                CornerRadius = new CornerRadius(0),
                GlassFrameThickness = new Thickness(0)
            };

            WindowChrome.SetWindowChrome(this, chrome);
        }

        public bool AllowMaximize
        {
            get => (bool)GetValue(AllowMaximizeProperty);
            set => SetValue(AllowMaximizeProperty, value);
        }

        public bool AllowMinimize
        {
            get => (bool)GetValue(AllowMinimizeProperty);
            set => SetValue(AllowMinimizeProperty, value);
        }

        public bool OpaqueWhenInactive
        {
            get => (bool)GetValue(OpaqueWhenInactiveProperty);
            set => SetValue(OpaqueWhenInactiveProperty, value);
        }

        public ICommand GoBackCommand
        {
            get => (ICommand)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public bool ShowTitle
        {
            get => (bool)GetValue(ShowTitleProperty);
            set => SetValue(ShowTitleProperty, value);
        }

        public Brush TitleBackground
        {
            get => (Brush)GetValue(TitleBackgroundProperty);
            set => SetValue(TitleBackgroundProperty, value);
        }

        public Brush OverlayBrush
        {
            get => (Brush)GetValue(OverlayBrushProperty);
            set => SetValue(OverlayBrushProperty, value);
        }
        
        public bool IsClosing
        {
            get => (bool)GetValue(IsClosingProperty);
            set => SetValue(IsClosingProperty, value);
        }

        /// <summary>
        /// A second Close call while one is already running is cancelled outright. Otherwise
        /// base.OnClosing raises Closing, and only if no handler cancelled does the window mark
        /// itself as closing. A cancelled close leaves IsClosing false, so a later attempt can
        /// proceed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (IsClosing)
            {
                e.Cancel = true;
                return;
            }

            base.OnClosing(e);

            if (e.Cancel == false)
                IsClosing = true;
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);

            // Cleared after the close finishes, so the flag never stays set on a closed window.
            IsClosing = false;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Disable Window Transparency for Skinning
            SystemWindowManager.Current.FromHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle)
                .SetProperty(Core.Native.WindowProperties.DisableTransparency, -1);

            // "Fix" Window Borders on Maximize
            MaximizeHelper.FixMaximizedBorders(this);

            (GetTemplateChild("MinimizeButton") as System.Windows.Controls.Button).Click += (s, args) => { WindowState = WindowState.Minimized; };
            (GetTemplateChild("MaximizeButton") as System.Windows.Controls.Button).Click += (s, args) => { WindowState = WindowState.Maximized; };
            (GetTemplateChild("RestoreButton") as System.Windows.Controls.Button).Click += (s, args) => { WindowState = WindowState.Normal; };
            (GetTemplateChild("CloseButton") as System.Windows.Controls.Button).Click += (s, args) => { Close(); };

            (GetTemplateChild("TitleBar") as UIElement).MouseRightButtonDown += (o, args) =>
            {
                // Show System Menu
                SystemMenuHelper.ShowSystemMenu(this, AllowMaximize, AllowMinimize);
            };

            // The hook is added only after _dragHandle is assigned, because the hook reads that
            // field on every hit test.
            _dragHandle = GetTemplateChild("DragHandle") as FrameworkElement;

            var hwndSource = System.Windows.Interop.HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(this).Handle);
            hwndSource.AddHook(HwndSourceHook);
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // XButton1 is the mouse "back" side button. If there is no command, or it cannot
            // execute, the event stays unhandled and keeps routing.
            if (e.ChangedButton == MouseButton.XButton1)
            {
                if (GoBackCommand?.CanExecute(null) ?? false)
                {
                    GoBackCommand.Execute(null);
                    e.Handled = true;
                }
            }
        }

        public IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_NCHITTEST)
            {
                // lParam packs the cursor's screen position, with x in the low 16 bits and y in
                // the next 16. Casting to short keeps negative coordinates on monitors left of or
                // above the primary one. Example: 0x00C80064 gives x=100, y=200, and a low word of
                // 0xFFFF gives x=-1.
                var point = new Point((short)((long)lParam), (short)((long)lParam >> 16));
                // PointToScreen converts the handle's corners into the same screen-pixel space as
                // lParam, so the rectangle and the point can be compared directly.
                var topLeft = _dragHandle.PointToScreen(new Point(0, 0));
                var bottomRight = _dragHandle.PointToScreen(new Point(_dragHandle.ActualWidth, _dragHandle.ActualHeight));
                var rect = new Rect(topLeft, bottomRight);

                // Answering HTCAPTION makes Windows treat the point as title bar and run its own
                // window-move drag.
                if (rect.Contains(point))
                {
                    handled = true;
                    return new IntPtr(HTCAPTION);
                }
            }

            // Returning zero with handled left false lets the default hit testing run, including
            // resize borders and the grip.
            return IntPtr.Zero;
        }
    }
}
