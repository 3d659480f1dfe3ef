/*
 * Exposes process-wide KeyDown and KeyUp events fed by a Windows low-level keyboard hook. The hook
 * is installed when the first handler is added and removed once both events have no handlers, so
 * the static delegate and hook handle are shared state that tracks subscriptions. For each key
 * message the callback builds an ExtendedKeyEventArgs with the modifiers' current state, raises
 * the matching event, and swallows the key when a handler sets Handled; otherwise the message goes
 * on down the hook chain.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public static class KeyboardHook
    {
        public static event ExtendedKeyEventHandler KeyUp
        {
            add
            {
                // The hook is installed before the handler is stored, so if installation throws
                // the handler is not added.
                EnsureSubscribedToGlobalKeyboardEvents();
                _keyUp += value;
            }
            remove
            {
                // The hook is removed only once both events are empty; it stays while either still
                // has a handler.
                _keyUp -= value;
                TryUnsubscribeFromGlobalKeyboardEvents();
            }
        }

        public static event ExtendedKeyEventHandler KeyDown
        {
            add
            {
                EnsureSubscribedToGlobalKeyboardEvents();
                _keyDown += value;
            }
            remove
            {
                _keyDown -= value;
                TryUnsubscribeFromGlobalKeyboardEvents();
            }
        }

        /// <summary>
        /// Held in a static field so the delegate given to unmanaged code is not garbage-collected
        /// while the hook is installed.
        /// </summary>
        private static Native.HookProc _keyboardDelegate;
        /// <summary>
        /// Zero means no hook is installed; installing and removing both test against it.
        /// </summary>
        private static int _keyboardHookHandle;
        private static event ExtendedKeyEventHandler _keyUp;
        private static event ExtendedKeyEventHandler _keyDown;

        /// <summary>
        /// GetAsyncKeyState sets the most significant bit while the key is down, which makes the
        /// short negative.
        /// </summary>
        private static bool IsKeyPressed(Keys key) => Native.GetAsyncKeyState(key) < 0;

        private static ExtendedKeyEventArgs CreateKeyEvent(Keys key)
        {
            // Modifier state is read at callback time, not taken from the hook message; Keys.Menu
            // and Keys.ControlKey cover either side, while Windows needs LWin and RWin checked
            // separately.
            return new ExtendedKeyEventArgs(new Keystate(
                key,
                alt: IsKeyPressed(Keys.Menu),
                control: IsKeyPressed(Keys.ControlKey),
                shift: IsKeyPressed(Keys.ShiftKey),
                windows: IsKeyPressed(Keys.LWin) || IsKeyPressed(Keys.RWin)));
        }

        private static int KeyboardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            // Negative codes must go straight to the next hook without processing, as the hook
            // contract requires.
            if (nCode >= 0)
            {
                // Only VirtualKeyCode of the structure behind lParam is read.
                var hookStruct = (Native.KeyboardHookStruct)Marshal.PtrToStructure(
                    lParam,
                    typeof(Native.KeyboardHookStruct));

                if (_keyDown != null)
                {
                    // With Alt held, presses arrive as WM_SYSKEYDOWN, so both messages count as a
                    // press.
                    if (wParam == Native.WM_KEYDOWN || wParam == Native.WM_SYSKEYDOWN)
                    {
                        var eventArgs = CreateKeyEvent((Keys)hookStruct.VirtualKeyCode);
                        _keyDown(null, eventArgs);

                        if (eventArgs.Handled)
                        {
                            // Returning nonzero without calling the next hook keeps the key from
                            // reaching other hooks and the target window.
                            return -1;
                        }
                    }
                }

                if (_keyUp != null)
                {
                    if (wParam == Native.WM_KEYUP || wParam == Native.WM_SYSKEYUP)
                    {
                        var eventArgs = CreateKeyEvent((Keys)hookStruct.VirtualKeyCode);
                        _keyUp(null, eventArgs);

                        if (eventArgs.Handled)
                        {
                            return -1;
                        }
                    }
                }
            }

            // Unhandled messages, and every message for an event with no handlers, continue down
            // the chain.
            return Native.CallNextHookEx(_keyboardHookHandle, nCode, wParam, lParam);
        }

        private static void EnsureSubscribedToGlobalKeyboardEvents()
        {
            // A nonzero handle means the hook is already in place, so later subscriptions reuse
            // it.
            if (_keyboardHookHandle == 0)
            {
                _keyboardDelegate = KeyboardHookProc;
                _keyboardHookHandle = Native.SetWindowsHookEx(
                    Native.WH_KEYBOARD_LL,
                    _keyboardDelegate,
                    Process.GetCurrentProcess().MainModule.BaseAddress,
                    0);

                if (_keyboardHookHandle == 0)
                {
                    // SetLastError on the import makes the Win32 error code available here.
                    int errorCode = Marshal.GetLastWin32Error();
                    throw new Win32Exception(errorCode);
                }
            }
        }

        private static void TryUnsubscribeFromGlobalKeyboardEvents()
        {
            if (_keyDown == null && _keyUp == null)
            {
                ForceUnsubscribeFromGlobalKeyboardEvents();
            }
        }

        private static void ForceUnsubscribeFromGlobalKeyboardEvents()
        {
            if (_keyboardHookHandle != 0)
            {
                int result = Native.UnhookWindowsHookEx(_keyboardHookHandle);
                // Handle and delegate are reset before the result is checked, so even a failed
                // unhook leaves the state uninstalled and the next subscription installs a fresh
                // hook.
                _keyboardHookHandle = 0;
                _keyboardDelegate = null;
                if (result == 0)
                {
                    int errorCode = Marshal.GetLastWin32Error();
                    throw new Win32Exception(errorCode);
                }
            }
        }

        public delegate void ExtendedKeyEventHandler(object sender, ExtendedKeyEventArgs e);

        private static class Native
        {
            /// <summary>
            /// Win32 hook type for the low-level keyboard hook and the four keyboard message ids
            /// the callback tells apart.
            /// </summary>
            internal const int WH_KEYBOARD_LL = 13;
            internal const int WM_KEYDOWN = 0x100;
            internal const int WM_KEYUP = 0x101;
            internal const int WM_SYSKEYDOWN = 0x104;
            internal const int WM_SYSKEYUP = 0x105;

            [DllImport(
                "user32.dll",
                CharSet = CharSet.Auto,
                CallingConvention = CallingConvention.StdCall)]
            internal static extern int CallNextHookEx(
                int idHook,
                int nCode,
                int wParam,
                IntPtr lParam);

            [DllImport("USER32.dll")]
            internal static extern short GetAsyncKeyState(Keys nVirtKey);

            [DllImport(
                "user32.dll",
                CharSet = CharSet.Auto,
                SetLastError = true,
                CallingConvention = CallingConvention.StdCall)]
            internal static extern int SetWindowsHookEx(
                int idHook,
                HookProc lpfn,
                IntPtr hMod,
                int dwThreadId);

            [DllImport(
                "user32.dll",
                CharSet = CharSet.Auto,
                SetLastError = true,
                CallingConvention = CallingConvention.StdCall)]
            internal static extern int UnhookWindowsHookEx(int idHook);

            internal delegate int HookProc(int nCode, int wParam, IntPtr lParam);

            /// <summary>
            /// Laid out to match the Win32 KBDLLHOOKSTRUCT that lParam points to.
            /// </summary>
            internal struct KeyboardHookStruct
            {
                public int VirtualKeyCode;
                public int ScanCode;
                public int Flags;
                public int Time;
                public int ExtraInfo;
            }
        }
    }
}
