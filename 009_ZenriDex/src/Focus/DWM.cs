using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Focus
{
   /// <summary>
   /// Each wrapper returns without doing anything on Windows versions before 6, because dwmapi.dll
   /// does not exist there.
   /// </summary>
   internal class DWM
    {
        public enum DWM_BB : int
        {
            Enable = 0x00000001,
            BlurRegion = 0x00000002,
            TransitionMaximized = 0x00000004,
        }

        /// <summary>
        /// Field order must match the native structure. By default, bool fields marshal as 4-byte
        /// Win32 BOOL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DWM_BLURBEHIND
        {
            public DWM_BB dwFlags;
            public bool fEnable;
            public IntPtr hRgnBlur;
            public bool fTransitionOnMaximized;
        }

        //
        // Summary:
        //     Provides a set of four integer values that represent the widths of an invisible
        //     window frame.
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        [DllImport("dwmapi.dll", EntryPoint = "DwmEnableBlurBehindWindow")]
        static extern void _DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND blurBehind);

        [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
        static extern int _DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        public static void DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND blurBehind)
        {
            if (Environment.OSVersion.Version.Major < 6) // only works on Vista and above (otherwise the dll isn't even there ..)
                return;
            _DwmEnableBlurBehindWindow(hwnd, ref blurBehind);
        }

        public static void DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins)
        {
            if (Environment.OSVersion.Version.Major < 6) // only works on Vista and above (otherwise the dll isn't even there ..)
                return;
            // The HRESULT result is discarded, so a failure goes unreported.
            _DwmExtendFrameIntoClientArea(hwnd, ref margins);
        }
    }
}
