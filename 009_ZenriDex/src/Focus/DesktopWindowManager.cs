/*
 * Wraps two calls in dwmapi.dll. Callers fill a BlurBehind struct and pass it by reference with a
 * window handle to turn on blur behind that window. They can also read whether desktop composition
 * is currently on.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Focus
{
    internal static class DesktopWindowManager
    {
        private static class NativeMethods
        {
            [DllImport("dwmapi.dll")]
            public static extern void DwmEnableBlurBehindWindow(IntPtr windowHandle, ref BlurBehind blurBehind);

            [DllImport("dwmapi.dll")]
            public static extern void DwmIsCompositionEnabled(ref bool enabled);
        }

        /// <summary>
        /// Field order and types follow the native DWM_BLURBEHIND layout, because the struct is
        /// passed by reference straight to dwmapi.
        /// </summary>
        public struct BlurBehind
        {
            public BlurBehindEnum dwFlags;

            public bool fEnable;

            public IntPtr hRgnBlur;

            public bool fTransitionOnMaximized;
        }

        /// <summary>
        /// Bit flags OR-ed into dwFlags to mark which of the struct's other fields the native call
        /// should read.
        /// </summary>
        public enum BlurBehindEnum
        {
            Enable = 0x01,
            BlurRegion = 0x02,
            TransitionMaximized = 0x04
        }

        public static void EnableBlurBehindWindow(IntPtr windowHandle, ref BlurBehind blurBehind)
        {
            // DWM first shipped with Windows version 6, so on older systems the native call is
            // skipped and nothing happens.
            if (Environment.OSVersion.Version.Major < 6)
                return;

            NativeMethods.DwmEnableBlurBehindWindow(windowHandle, ref blurBehind);
        }

        public static bool CompositionEnabled
        {
            get
            {
                var enabled = false;
                NativeMethods.DwmIsCompositionEnabled(ref enabled);
                return enabled;
            }
        }
    }
}
