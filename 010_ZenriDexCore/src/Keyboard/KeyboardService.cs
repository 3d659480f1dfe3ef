/*
 * Reports whether a key is down or toggled, from GetKeyState as the calling thread sees the
 * keyboard.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    class KeyboardService : IKeyboardService
    {
        public bool IsKeyPressed(Keys key) => High(Native.GetKeyState((int)key)) == 1;

        public bool IsKeyToggled(Keys key) => Low(Native.GetKeyState((int)key)) == 1;

        /// <summary>
        /// The short sign-extends to int, so a down key (high bit set) is negative and gives 1
        /// here; any positive state shifts to 0.
        /// </summary>
        private static int High(int keyState) => (keyState > 0) ? keyState >> 16 : (keyState >> 16) & 1;

        /// <summary>
        /// The low bit is the toggle state, as with Caps Lock on.
        /// </summary>
        private static int Low(int keyState) => keyState & 1;

        private static class Native
        {
            [DllImport("user32.dll")]
            public static extern short GetKeyState(int vKey);
        }
    }
}
