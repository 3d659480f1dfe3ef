/*
 * Wraps each export of Hooker32.dll in a public static method that catches TypeLoadException,
 * shows the missing-DLL message and asks the application to exit. Wrappers with a bool result
 * return false after such a failure, so callers see the step as unsuccessful. SetSnapRectangles
 * also converts the managed Rectangle list into the RECT array the native call takes.
 */
using System;
using System.Collections.Generic;
using ZenriDex.Common;
using ZenriDex.Snap;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ZenriDex.Hook
{
    /// <summary>
    /// All members are static and the class holds no state, so calls need no instance or setup
    /// order here.
    /// </summary>
    public class HookImport32
    {
        /// <summary>
        /// No calling convention or bool marshaling is declared on these imports, so the defaults
        /// apply: bool parameters and results travel as 4-byte Win32 BOOL values.
        /// </summary>
        [DllImport("Hooker32.dll", EntryPoint = "SetHook")]
        static extern bool extSetHook(IntPtr hwnd, int vk, int vk_alt);

        [DllImport("Hooker32.dll", EntryPoint = "SetWindowTransparency")]
        static extern void extSetWindowTransparency(byte value);

        [DllImport("Hooker32.dll", EntryPoint = "SetEnableWindowTransparency")]
        static extern void extSetEnableWindowTransparency(bool value);

        [DllImport("Hooker32.dll", EntryPoint = "SetEnableWindowTransparencyAnimation")]
        static extern void extSetEnableWindowTransparencyAnimation(bool value);

        [DllImport("Hooker32.dll", EntryPoint = "ClearHook")]
        static extern bool extClearHook(IntPtr hwnd);

        [DllImport("Hooker32.dll", EntryPoint = "SetPassiveMode")]
        static extern void extSetPassiveMode(bool fEnabled);

        [DllImport("Hooker32.dll", EntryPoint = "SetDisabledAreas")]
        static extern bool extSetDisabledAreas(Win32.RECT[] rect, uint num);

        [DllImport("Hooker32.dll", EntryPoint = "ClearDisabledAreas")]
        static extern bool extClearDisabledAreas();

        [DllImport("Hooker32.dll", EntryPoint = "SetSnapRectangles")]
        static extern bool extSetSnapRectangles(Win32.RECT[] rect, uint num);

        [DllImport("Hooker32.dll", EntryPoint = "SetSnapToWindows")]
        static extern void extSetSnapToWindows(bool fSnap);

        [DllImport("Hooker32.dll", EntryPoint = "SetSnapRange")]
        static extern void extSetSnapRange(int pxSnapRange);

        /// <summary>
        /// Application.Exit only asks the message loops to close, so control returns to the
        /// wrapper, which then falls through to its default result.
        /// </summary>
        private static void ShowImportError()
        {
            System.Windows.Forms.MessageBox.Show(ZenriDex.Resources.CommonResources.msgBoxMissingDLLText, ZenriDex.Resources.CommonResources.msgBoxMissingDLLTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            System.Windows.Forms.Application.Exit();
        }


        public static bool SetHook(IntPtr hwnd, int vk, int vk_alt)
        {
            try
            {
                // DllNotFoundException and EntryPointNotFoundException both derive from
                // TypeLoadException, so a missing Hooker32.dll and a missing export both land in
                // this catch.
                return extSetHook(hwnd, vk, vk_alt);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        /// <summary>
        /// The byte is the 0 to 255 value HookControl.WindowTransparency derives from a percentage,
        /// for example 127 for 50.
        /// </summary>
        public static void SetWindowTransparency(byte value)
        {
            try
            {
                extSetWindowTransparency(value);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
        }

        public static void SetEnableWindowTransparency(bool value)
        {
            try
            {
                extSetEnableWindowTransparency(value);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
        }

        public static void SetEnableWindowTransparencyAnimation(bool value)
        {
            try
            {
                extSetEnableWindowTransparencyAnimation(value);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
        }

        public static bool ClearHook(IntPtr hwnd)
        {
            try
            {
                return extClearHook(hwnd);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        public static bool SetPassiveMode(bool fEnabled)
        {
            try
            {
                extSetPassiveMode(fEnabled);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        /// <summary>
        /// num must match the array length; HookControl passes the screen count it also used to
        /// size the array.
        /// </summary>
        public static bool SetDisabledAreas(Win32.RECT[] rect, uint num)
        {
            try
            {
                return extSetDisabledAreas(rect, num);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        public static bool ClearDisabledAreas()
        {
            try
            {
                return extClearDisabledAreas();
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        public static bool SetSnapRectangles(List<Rectangle> rectangles)
        {
            try
            {
                // Each Rectangle is converted with Win32.RECT.FromRectangle in list order; an
                // empty list yields a zero-length array sent with num 0.
                Win32.RECT[] rects = new Win32.RECT[rectangles.Count];
                int i = 0;
                foreach (Rectangle r in rectangles)
                {
                    rects[i] = Win32.RECT.FromRectangle(r);
                    i++;
                }
                // The count comes from the list, which equals the array length because the array
                // was sized from it.
                return extSetSnapRectangles(rects, (uint)rectangles.Count);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
            return false;
        }

        public static void SetSnapToWindows(bool fSnap)
        {
            try
            {
                extSetSnapToWindows(fSnap);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
        }

        public static void SetSnapRange(int pxSnapRange)
        {
            try
            {
                extSetSnapRange(pxSnapRange);
            }
            catch (TypeLoadException)
            {
                ShowImportError();
            }
        }
    }
}
