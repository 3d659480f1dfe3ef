using System;
using System.Windows.Forms;

namespace ZenriDex.Core
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread, waiting for it when called from another.
        /// </summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        public static T SafeInvoke<T>(this Control control, Func<T> function)
            => control.InvokeRequired ? (T)control.Invoke(function) : function();
    }
}
