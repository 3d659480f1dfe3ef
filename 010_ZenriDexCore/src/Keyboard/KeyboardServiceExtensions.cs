/*
 * Tells whether a modifier is held by asking the keyboard service about each key code that stands
 * for it.
 */
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public static class KeyboardServiceExtensions
    {
        public static bool IsModifierPressed(this IKeyboardService service, KeyModifiers modifier)
        {
            // Compared with ==, so a combined value such as Control with Shift matches no branch
            // and returns false.
            if (modifier == KeyModifiers.Shift)
            {
                return service.IsKeyPressed(Keys.LShiftKey) || service.IsKeyPressed(Keys.RShiftKey);
            }
            else if (modifier == KeyModifiers.Alt)
            {
                // Any one of the listed codes being down counts as Alt held.
                return service.IsKeyPressed(Keys.Alt) || service.IsKeyPressed(Keys.Menu) || service.IsKeyPressed(Keys.LMenu) || service.IsKeyPressed(Keys.RMenu);
            }
            else if (modifier == KeyModifiers.Control)
            {
                return service.IsKeyPressed(Keys.LControlKey) || service.IsKeyPressed(Keys.RControlKey) || service.IsKeyPressed(Keys.Control) || service.IsKeyPressed(Keys.ControlKey);
            }
            else if (modifier == KeyModifiers.Windows)
            {
                return service.IsKeyPressed(Keys.LWin) || service.IsKeyPressed(Keys.RWin);
            }

            return false;
        }
    }
}
