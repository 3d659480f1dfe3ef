/*
 * Queries key state: whether a Windows Forms key is pressed or toggled.
 */
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public interface IKeyboardService
    {
        bool IsKeyPressed(Keys key);

        bool IsKeyToggled(Keys key);
    }
}
