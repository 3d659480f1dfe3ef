using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZenriDex.Core
{
    /// <summary>
    /// Shows a region as a translucent, topmost overlay until the returned handle is disposed.
    /// Each overlay runs its own message loop, so any thread may ask for one.
    /// </summary>
    internal class RegionHighlightManager : IRegionHighlightManager
    {
        public IDisposable Highlight(Rectangle rectangle)
        {
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                TopMost = true,
                BackColor = SystemColors.Highlight,
                Opacity = 0.5,
                Bounds = rectangle,
            };
            var shown = new ManualResetEventSlim();
            form.Shown += (s, e) => shown.Set();

            var thread = new Thread(() => Application.Run(form)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.Wait();

            return new Disposable(() => form.SafeInvoke(form.Close));
        }
    }
}
