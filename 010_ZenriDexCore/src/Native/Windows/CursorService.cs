/*
 * Gives the mouse pointer's screen position through Windows Forms' Cursor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenriDex.Core.Native.Windows
{
    public class CursorService : ICursorService
    {
        public Point Position => Cursor.Position;
    }
}
