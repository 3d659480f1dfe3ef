/*
 * Reports the current cursor position as a System.Drawing point.
 */
using System.Drawing;

namespace ZenriDex.Core.Native.Windows
{
    public interface ICursorService
    {
        Point Position { get; }
    }
}
