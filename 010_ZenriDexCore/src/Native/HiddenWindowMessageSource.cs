/*
 * Provides an invisible window that passes each Win32 message it receives to WindowMessage
 * subscribers and runs delegates on its UI thread; an ExitMessage closes it.
 */
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Settings;
using System;
using System.Reflection;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;

namespace ZenriDex.Core.Native
{
    public class HiddenWindowMessageSource : Form, IWindowMessageSource, IHandleMessage<ExitMessage>
    {

        public HiddenWindowMessageSource()
        {
            Opacity = 0;
            Text = Assembly.GetEntryAssembly().GetName().Name;
            ShowInTaskbar = false;
            // Reading Handle creates the native window here, so WindowHandle is fixed once, at
            // construction.
            WindowHandle = new IntPtr(Handle.ToInt32());
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var @params = base.CreateParams;
                // The tool-window style keeps the window out of the Alt+Tab list; together with
                // zero opacity and ShowInTaskbar off, the window never appears to the user.
                @params.ExStyle |= (int)ExtendedWindowStyles.ToolWindow;
                return @params;
            }
        }

        public IntPtr WindowHandle { get; }

        public event EventHandler<Message> WindowMessage;

        public void RunOnUIThread(Action action)
        {
            this.SafeInvoke(action);
        }

        public T RunOnUIThread<T>(Func<T> action)
        {
            return this.SafeInvoke(action);
        }
        public virtual void HandleMessage(ExitMessage message)
        {
            ErrorMarker.IgnoreMarksUntilExit();
            this.SafeInvoke(Close);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Forces the form hidden again each time it becomes visible.
            Visible = false;
        }

        protected override void WndProc(ref Message m)
        {
            // Subscribers see each message before the base form processes it.
            WindowMessage?.Invoke(this, m);
            base.WndProc(ref m);
        }
    }
}
