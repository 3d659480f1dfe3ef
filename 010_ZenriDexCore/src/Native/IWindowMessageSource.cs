/*
 * Supplies a window handle, raises WindowMessage for Windows Forms messages, and runs actions on
 * the UI thread, with or without a returned value.
 */
using System;

namespace ZenriDex.Core.Native
{
    public interface IWindowMessageSource
    {
        event EventHandler<System.Windows.Forms.Message> WindowMessage;

        IntPtr WindowHandle { get; }

        void RunOnUIThread(Action action);

        T RunOnUIThread<T>(Func<T> action);
    }
}
