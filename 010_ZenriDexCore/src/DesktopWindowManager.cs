/*
 * Wraps two Desktop Window Manager functions from dwmapi.dll through P/Invoke: asking whether
 * desktop composition is on, and enabling blur behind a window. Callers fill a BlurBehind struct,
 * whose dwFlags says which of its other fields the native call reads, and pass it by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core
{
    internal static class DesktopWindowManager
    {
        public static bool CompositionEnabled
        {
            get
            {
                // Starts false so the property reports no composition if the native call leaves
                // the value untouched.
                var enabled = false;
                NativeMethods.DwmIsCompositionEnabled(ref enabled);
                return enabled;
            }
        }

        public static void EnableBlurBehindWindow(IntPtr windowHandle, ref BlurBehind blurBehind)
        {
            // This doesn't work below Windows Vista
            var version = Environment.OSVersion.Version;
            if (version.Major < 6)
                return;
            NativeMethods.DwmEnableBlurBehindWindow(windowHandle, ref blurBehind);
        }

        public struct BlurBehind
        {
            public BlurBehindEnum dwFlags;
            public bool fEnable;
            public IntPtr hRgnBlur;
            public bool fTransitionOnMaximized;
        }

        /// <summary>
        /// Bit flags meant to be combined with OR, each marking one BlurBehind field as set.
        /// </summary>
        public enum BlurBehindEnum
        {
            Enable = 1,
            BlurRegion = 2,
            TransitionMaximized = 4,
        }

        private static class NativeMethods
        {
            [DllImport("dwmapi.dll")]
            public static extern void DwmEnableBlurBehindWindow(IntPtr windowHandle, ref BlurBehind blurBehind);
            [DllImport("dwmapi.dll")]
            public static extern void DwmIsCompositionEnabled(ref bool enabled);
        }
    }
}
