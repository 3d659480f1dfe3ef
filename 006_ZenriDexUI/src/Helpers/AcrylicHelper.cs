/*
 * Gives a WPF window a blurred or acrylic backdrop through native Windows calls. EnableAcrylic
 * returns early unless desktop composition is on, then takes the window's handle. On version 6.1
 * it uses the DWM blur-behind call and stops. On other versions it fills an accent policy, copies
 * it into unmanaged memory and passes a pointer to it through SetWindowCompositionAttribute. The
 * nested Native class holds the imports and the structs whose layout the native side reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZenriDex.UI.Helpers
{
    public static class AcrylicHelper
    {
        /// <summary>
        /// Build 17134 or later gets acrylic; any earlier version that reaches the accent path
        /// falls back to plain blur.
        /// </summary>
        public static bool SupportsRealAcrylic
            => (Environment.OSVersion.Version >= new Version(10, 0, 17134));

        public static bool IsWindows7 => 
            Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1;

        /// <summary>
        /// Minor 2 or higher also matches 6.3.
        /// </summary>
        public static bool IsWindows8 =>
            Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2;

        public static void EnableAcrylic(this Window window)
        {
            // With composition off, the window is left unchanged.
            if (!Native.DwmIsCompositionEnabled()) return;
            // Handle is zero until the window's native source exists, so this is meant to run once
            // the window is loaded, as the Loaded handler in FluentWindowHelper does.
            var helper = new WindowInteropHelper(window);

            if (IsWindows7)
            {
                var blur = new Native.BlurBehind(true);
                Native.DwmEnableBlurBehindWindow(helper.Handle, ref blur);

                return;
            }

            var accent = new Native.AccentPolicy();
            if (SupportsRealAcrylic)
            {
                accent.AccentState = Native.AccentState.ACCENT_ENABLE_ACRYLICBLURBEHIND;

                // We use 0xAABBGGRR which is fun because in standard we
                // usually use 0xAARRGGBB but the GDI+ requires the bytes
                // in this order
                accent.GradientColor = 0x00990000;
            }
            else
            {
                accent.AccentState = Native.AccentState.ACCENT_ENABLE_BLURBEHIND;
            }

            // The data struct carries only a pointer and a byte count, so the policy is copied to
            // unmanaged memory first and freed right after the call; the pointer must not outlive
            // it.
            int accentStructSize = Marshal.SizeOf(accent);
            IntPtr accentPtr = Marshal.AllocHGlobal(accentStructSize);
            Marshal.StructureToPtr(accent, accentPtr, false);

            Native.WindowCompositionAttributeData data = new Native.WindowCompositionAttributeData();
            data.Attribute = Native.WindowCompositionAttribute.WCA_ACCENT_POLICY;
            data.SizeOfData = accentStructSize;
            data.Data = accentPtr;

            Native.SetWindowCompositionAttribute(helper.Handle, ref data);
            Marshal.FreeHGlobal(accentPtr);
        }

        static class Native
        {
            /// <summary>
            /// PreserveSig false turns a failing HRESULT into an exception and returns the out
            /// value as the bool.
            /// </summary>
            [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled", PreserveSig = false)]
            public static extern bool DwmIsCompositionEnabled();

            [DllImport("dwmapi.dll")]
            public static extern void DwmEnableBlurBehindWindow(IntPtr hwnd, ref BlurBehind blurBehind);

            [DllImport("user32.dll")]
            internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

            public struct BlurBehind
            {
                public BlurBehindFlags Flags;
                public bool Enable;
                public IntPtr BlurRegion;
                public bool TransitionOnMaximized;

                /// <summary>
                /// Flags marks only Enable as set, so the region and maximize fields are not
                /// applied.
                /// </summary>
                public BlurBehind(bool enable)
                {
                    this.Enable = enable;
                    this.Flags = enable ? BlurBehindFlags.Enable : BlurBehindFlags.None;
                    this.BlurRegion = IntPtr.Zero;
                    this.TransitionOnMaximized = false;
                }
            }

            [Flags]
            public enum BlurBehindFlags
            {
                None = 0,
                Enable = 1,
                BlurRegion = 2,
                TransitionMaximized = 4
            }
            /// <summary>
            /// Field order and types must match the native accent policy, since SizeOf and
            /// StructureToPtr follow the declared order.
            /// </summary>
            internal struct AccentPolicy
            {
                public AccentState AccentState;
                public int AccentFlags;
                public uint GradientColor;
                public int AnimationId;
            }
            internal enum AccentState
            {
                ACCENT_DISABLED = 1,
                ACCENT_ENABLE_GRADIENT = 0,
                ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
                ACCENT_ENABLE_BLURBEHIND = 3,
                ACCENT_ENABLE_ACRYLICBLURBEHIND = 4,
            }

            internal enum WindowCompositionAttribute
            {
                WCA_ACCENT_POLICY = 19
            }

            internal struct WindowCompositionAttributeData
            {
                public WindowCompositionAttribute Attribute;
                public IntPtr Data;
                public int SizeOfData;
            }
        }
    }
}
