/*
 * Wraps the native hook library's exports behind an interface and converts arguments on the way.
 * Rectangles become NativeRectangle values built from left, top, right and bottom, each array
 * travels with its element count, and ClearHook's integer result becomes an exception. Imports
 * holds the P/Invoke declarations, whose entry points and Cdecl convention must match the library.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Companion.Hook
{
    internal interface IHookMethods
    {
        void SetHook(IntPtr hWnd);

        void ClearHook();

        void SetSnapOptions(bool snapToWindows, int snapRange, IEnumerable<Rectangle> additionalSnapAreas);

        void SetDisabledAreas(IEnumerable<Rectangle> disabledAreas);

        void SetTransparentWindows(bool enabled);

        void SetPassiveMode(bool enabled);
    }

    internal class HookMethods : IHookMethods
    {
        public void SetHook(IntPtr hWnd)
        {
            Imports.SetHook(hWnd);
        }

        public void ClearHook()
        {
            var result = Imports.ClearHook();
            // Zero means success. ThrowExceptionForHR throws only for failure HRESULTs, so a
            // positive non-zero code returns quietly.
            if (result != 0)
            {
                Marshal.ThrowExceptionForHR(result);
            }
        }

        public void SetSnapOptions(bool snapToWindows, int snapRange, IEnumerable<Rectangle> additionalSnapAreas)
        {
            // Right and Bottom are X plus Width and Y plus Height. For example, a rectangle at
            // 10,20 sized 100 by 50 is sent as 10,20,110,70.
            var areas = additionalSnapAreas.Select(r => new NativeRectangle(r.Left, r.Top, r.Right, r.Bottom)).ToArray();
            // ToArray fixes the contents first, so the count passed always equals the array
            // length.
            Imports.SetSnapOptions(snapToWindows, (uint)snapRange, (uint)areas.Length, areas);
        }

        public void SetDisabledAreas(IEnumerable<Rectangle> disabledAreas)
        {
            var areas = disabledAreas.Select(r => new NativeRectangle(r.Left, r.Top, r.Right, r.Bottom)).ToArray();
            Imports.SetDisabledAreas((uint)areas.Length, areas);
        }

        public void SetTransparentWindows(bool enabled)
        {
            Imports.SetTransparentWindows(enabled);
        }

        public void SetPassiveMode(bool enabled)
        {
            Imports.SetPassiveMode(enabled);
        }

        private static class Imports
        {
            #region Constants

            /// <summary>
            /// The library is loaded by file name on the first call to an import, so a missing or
            /// incompatible DLL fails at that call rather than at startup.
            /// </summary>
            private const string Library = "ZenriDex.Hook.x86.dll";

            #endregion

            #region Functions

            [DllImport(Library, EntryPoint = "SetHook", CallingConvention = CallingConvention.Cdecl)]
            internal static extern bool SetHook(IntPtr hWnd);

            [DllImport(Library, EntryPoint = "ClearHook", CallingConvention = CallingConvention.Cdecl)]
            internal static extern int ClearHook();

            [DllImport(Library, EntryPoint = "SetNoSubclass", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            internal static extern void SetNoSubclass(string[] windowClasses, uint windowClassesCount, string[] processes, uint processCount);

            /// <summary>
            /// The array goes through ArrayMarshaler, and the bool arguments use the default 4-byte
            /// Win32 BOOL marshalling.
            /// </summary>
            [DllImport(Library, EntryPoint = "SetSnapOptions", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void SetSnapOptions(bool snapToWindows, uint snapRange, uint snapAreaCount, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(ArrayMarshaler<NativeRectangle>))] NativeRectangle[] snapAreas);

            [DllImport(Library, EntryPoint = "SetTransparentWindows", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void SetTransparentWindows(bool enabled);
            
            [DllImport(Library, EntryPoint = "SetPassiveMode", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void SetPassiveMode(bool enabled);

            [DllImport(Library, EntryPoint = "SetDisabledAreas", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void SetDisabledAreas(uint disabledAreaCount, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(ArrayMarshaler<NativeRectangle>))] NativeRectangle[] disabledAreas);

            #endregion
        }
    }
}
