using System.Drawing;
using System.Windows.Forms;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Companion
{
    /// <summary>
    /// Translucent, topmost overlay that shows where a dragged window will land; it carries the
    /// title of the window it stands for and never takes the focus.
    /// </summary>
    public class RegionHighlightForm : Form
    {
        private ISystemWindow _windowToEmulate;

        public RegionHighlightForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = SystemColors.Highlight;
            ForeColor = SystemColors.HighlightText;
            Opacity = 0.5;
        }

        /// <summary>
        /// The window that is dragged into the highlighted region.
        /// </summary>
        public ISystemWindow WindowToEmulate
        {
            get => _windowToEmulate;
            set
            {
                _windowToEmulate = value;
                Text = value?.Title;
                Invalidate();
            }
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
        }
    }
}
