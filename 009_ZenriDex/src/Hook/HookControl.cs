/*
 * Relays the user's hook settings to the 32-bit native hook library and, on a 64-bit system, to a
 * helper ZenriDex64.exe process through posted window messages. SetHook must run first: it stores
 * the main window handle, installs the 32-bit hook, pushes the snap edges and starts the helper.
 * It then sends the helper the modifier keys, this window's handle, Enable and the passive mode.
 * Each property setter calls HookImport32 and then posts the same value to the helper, but only
 * while the helper is running. ProcessMessage picks up the helper's reply carrying its window
 * handle and the Terminate request, and ClearHook undoes SetHook.
 */
using System;
using System.Collections.Generic;
using ZenriDex.Snap;
using System.Runtime.InteropServices;
using ZenriDex.Common;
using Process = System.Diagnostics.Process;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing;

namespace ZenriDex.Hook
{
    // This class should encapsulate all the functions imported using DLL interop
    // so that all other classes can use this interface.
    class HookControl
    {
        /// <summary>
        /// The main window form's handle.
        /// </summary>
        private IntPtr Handle;

        /// <summary>
        /// The user settings.
        /// </summary>
        private UserSettings Settings;

        /// <summary>
        /// Process for Hooker64.dll when on x64
        /// </summary>
        Process SubProcess64;
        /// <summary>
        /// Handle of the helper's window, sent back by the helper in a ZenriDex64WindowHandle message.
        /// It stays zero until that message arrives.
        /// </summary>
        IntPtr SubProcess64WindowHandle;

        /// <summary>
        /// Source of the region rectangles for the SnapEdges setter; while it is null, regions are
        /// left out of the snap rectangles.
        /// </summary>
        public MainForm MainForm;

        /// <summary>
        /// Private so the single instance comes from GetInstance; the settings singleton is fetched
        /// once here and read again by SetHook and EnableHook.
        /// </summary>
        private HookControl()
        {
            Settings = UserSettings.GetInstance();
        }

        /// <summary>
        /// Pushes these five settings through the property setters below, so each reaches the
        /// 32-bit library and, if running, the 64-bit helper; PassiveMode is not among them.
        /// </summary>
        public void UpdateFromSettings()
        {
            SnapRange = Settings.SnapRange;
            SnapEdges = Settings.SnapEdges;
            EnableMoveTransparency = Settings.EnableMoveTransparency;
            EnableMoveTransparencyAnimation = Settings.EnableMoveTransparencyAnimation;
            WindowTransparency = Settings.MoveTransparency;
        }

        /// <summary>
        /// Write-only; the helper receives the flag as 1 or 0 in the wParam of a posted message.
        /// </summary>
        public bool PassiveMode
        {
            set
            {
                HookImport32.SetPassiveMode(value);
                // The helper is addressed only when the OS is 64-bit and the process was started
                // and has not exited; until the helper's handle message arrives,
                // SubProcess64WindowHandle is still zero.
                if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                {
                    Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.SetPassiveMode, (uint)(value ? 1 : 0), 0);
                }
            }
        }

        public bool EnableMoveTransparency
        {
            set
            {
                // The AND leaves true only if the system option to drag full windows is also on,
                // so with that option off, move transparency is always sent as disabled.
                value &= Win32.SystemParameters.DragFullWindows;
                HookImport32.SetEnableWindowTransparency(value);
                if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                {
                    Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.SetEnableMoveTransparency, (uint)(value ? 1 : 0), 0);
                }
            }
        }

        public bool EnableMoveTransparencyAnimation
        {
            set
            {
                // Same rule as EnableMoveTransparency: the animation is sent as disabled whenever
                // dragging full windows is off.
                value &= Win32.SystemParameters.DragFullWindows;
                HookImport32.SetEnableWindowTransparencyAnimation(value);
                if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                {
                    Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.SetEnableMoveTransparencyAnimation, (uint)(value ? 1 : 0), 0);
                }
            }
        }

        public int WindowTransparency
        {
            set
            {
                // Percentages outside 0 to 100 are ignored and nothing is sent. The rest is scaled
                // to a byte by integer math: 50 gives 50*255/100 = 127, 100 gives 255 and 0 gives
                // 0.
                if (value >= 0 && value <= 100)
                {
                    HookImport32.SetWindowTransparency((byte)(value * 255 / 100));
                    if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                    {
                        Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.SetWindowTransparency, (uint)(value * 255 / 100), 0);
                    }
                }
            }
        }

        public int SnapRange
        {
            set
            {
                HookImport32.SetSnapRange(value);
                if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                {
                    Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.SetSnapRange, (uint)value, 0);
                }
            }
        }

        public SnapEdges SnapEdges
        {
            set
            {
                // Builds the snap rectangles from the flags: the working area of every screen for
                // Screen, then MainForm's regions for Region, so screens always take the lower
                // indexes.
                List<Rectangle> rectangles = new List<Rectangle>();
                if ((value & SnapEdges.Screen) == SnapEdges.Screen)
                {
                    foreach (Screen s in Screen.AllScreens)
                    {
                        rectangles.Add(s.WorkingArea);
                    }
                }
                if ((value & SnapEdges.Region) == SnapEdges.Region && MainForm != null)
                {
                    rectangles.AddRange(MainForm.Regions);
                }
                // The 32-bit library receives the whole list in one call.
                HookImport32.SetSnapRectangles(rectangles);
                if (WOW64Detector.Is64Bit() && SubProcess64 != null && !SubProcess64.HasExited)
                {
                    // The helper instead gets a clear message, then four messages per rectangle
                    // carrying the index in wParam and one edge in lParam. Two rectangles, for
                    // example, give 1 + 8 = 9 messages, and negative coordinates travel as their
                    // two's-complement bit pattern through the uint cast.
                    Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.ClearSnapRectangles, 0, 0);
                    uint i = 0;
                    foreach (Rectangle r in rectangles)
                    {
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetSnapRectangleLeft, i, (uint)(r.Left));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetSnapRectangleRight, i, (uint)(r.Right));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetSnapRectangleTop, i, (uint)(r.Top));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetSnapRectangleBottom, i, (uint)(r.Bottom));
                        i++;
                    }
                }
                // Window snapping goes only to the 32-bit library; no message for it is posted to
                // the helper here.
                HookImport32.SetSnapToWindows((value & SnapEdges.Window) == SnapEdges.Window);
            }
        }

        /// <summary>
        /// Sets a list of rectangles which should be disabled for maxtomizing.
        /// </summary>
        public List<Screen> DisabledAreas
        {
            // Each screen contributes its working area rather than its full bounds; a null list
            // throws at value.Count.
            set
            {

                Win32.RECT[] rects = new Win32.RECT[value.Count];

                int i = 0;
                foreach (Screen s in value)
                {
                    rects[i] = Win32.RECT.FromRectangle(s.WorkingArea);
                    i++;
                }
                HookImport32.SetDisabledAreas(rects, (uint)value.Count);
                if (WOW64Detector.Is64Bit() && SubProcess64 != null && !SubProcess64.HasExited)
                {
                    // Same protocol as the snap rectangles: a clear, then left, right, top and
                    // bottom for each index j.
                    Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.ClearDisabledAreas, 0, 0);
                    uint j = 0;
                    foreach (Win32.RECT r in rects)
                    {
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetDisabledAreaLeft, j, (uint)(rects[j].Left));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetDisabledAreaRight, j, (uint)(rects[j].Right));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetDisabledAreaTop, j, (uint)(rects[j].Top));
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetDisabledAreaBottom, j, (uint)(rects[j].Bottom));
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for the two messages it handles and true for every other message.
        /// </summary>
        public bool ProcessMessage(ref Message m)
        {
            if ((uint)WindowMessages.ZenriDex64WindowHandle == m.Msg)
            {
                // Stored so later setters, ClearHook, DisableHook and EnableHook can post to the
                // helper.
                SubProcess64WindowHandle = m.WParam; // this is the window handle for Zenridex64.exe
                return false;
            }
            else if ((uint)WindowMessages.Terminate == m.Msg)
            {
                // Terminate clears the hook, which includes stopping the helper, before the
                // application exits.
                HookControl.GetInstance().ClearHook();
                Application.Exit();
                return false;
            }
            return true;
        }

        static HookControl instance;

        /// <summary>
        /// Sets the global win32 hook.
        /// <para>Call this method before doing anything else!</para>
        /// </summary>
        public void SetHook(IntPtr Handle)
        {
            // Kept for ClearHook, DisableHook and EnableHook; ClearHook takes a zero handle to
            // mean no hook was set.
            this.Handle = Handle;

            // A false result takes the else branch, which reports access denied and exits.
            if (HookImport32.SetHook(Handle, (int)Settings.VirtualKeyModifier, (int)Settings.AlternativeProfileKey))
            {
                // Snap edges are pushed before the helper is started, so at this point only the
                // 32-bit library receives them.
                SnapEdges = Settings.SnapEdges;
                if (WOW64Detector.Is64Bit())
                {
                    // Start x64 version of dll/nix, connected to ZenriDex.exe window handle.
                    try
                    {
                        this.SubProcess64 = new Process();
                        this.SubProcess64.StartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                        this.SubProcess64.StartInfo.FileName = Path.Combine(this.SubProcess64.StartInfo.WorkingDirectory, "ZenriDex64.exe");
                        this.SubProcess64.StartInfo.Arguments = "zenridex_a_do_run_run";
                        this.SubProcess64.Start();
                        // Waits until the helper's message loop is idle so that MainWindowHandle
                        // refers to its window before anything is posted to it.
                        this.SubProcess64.WaitForInputIdle();
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.ModifierKey, (uint)(int)Settings.VirtualKeyModifier, (uint)(int)Settings.AlternativeProfileKey);
                        // Gives the helper this window's handle; the helper answers with
                        // ZenriDex64WindowHandle, which ProcessMessage stores.
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.ZenriDex64WindowHandle, (uint)(int)Handle, 0);
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.Enable, 0, 0);
                        Win32.PostMessage(SubProcess64.MainWindowHandle, WindowMessages.SetPassiveMode, (uint)(Settings.PassiveMode ? 1 : 0), 0);
                    }
                    catch (Exception)
                    {
                        // Any exception while starting or messaging the helper, such as a missing
                        // executable, shows the x64 error dialog and exits.
                        ErrorNeedsx64 dialog = new ErrorNeedsx64();
                        dialog.ShowDialog();
                        Application.Exit();
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.CommonResources.msgBoxAccessDeniedText, Resources.CommonResources.msgBoxAccessDeniedTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        /// <summary>
        /// Clears the hook.
        /// </summary>
        public void ClearHook()
        {
            if (Handle == IntPtr.Zero) // Hook was never set
                return;
            try
            {
                // The property removal runs on a background worker, so it has only been started,
                // not finished, when the hook is cleared next.
                RemoveZenriDexInfluenceFromAllWindows();
                HookImport32.ClearHook(Handle);
                if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
                {
                    ZenriDex.Common.Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.Exit, 0, 0);
                    // The helper gets one second after the Exit message to quit before it is
                    // killed.
                    if (!this.SubProcess64.WaitForExit(1000))
                        SubProcess64.Kill();
                }
                
            }
            catch (Exception)
            {
                // On any exception in the steps above, the helper is only told to disable its
                // hook.
                Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.Disable, 0, 0);
            }
        }

        /// <summary>
        /// EnumDesktopWindows callback: removes MAXTOMIZED from a window whose property is 1,
        /// unless the compatibility shims ignore that window; returning true keeps the enumeration
        /// going.
        /// </summary>
        public bool RemoveZenriDexInfluence(IntPtr hwnd, IntPtr lParam)
        {
            if (1 == ZenriDex.Common.Win32.GetProp(hwnd, "MAXTOMIZED")
                    && !CompatibilityShimsManager.GetInstance().IsIgnoredWindow(hwnd))
                ZenriDex.Common.Win32.RemoveProp(hwnd, "MAXTOMIZED");
            return true;
        }

        void RemoveZenriDexInfluenceFromAllWindows()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (o, e) =>
                                 {
                                     // A zero desktop handle makes EnumDesktopWindows walk the
                                     // calling thread's desktop.
                                     ZenriDex.Common.Win32.EnumDesktopWindows(IntPtr.Zero, RemoveZenriDexInfluence, 0);
                                 };
            worker.RunWorkerAsync();
        }

        public void DisableHook()
        {
            // Unlike ClearHook, this keeps the helper running and leaves window properties alone,
            // so EnableHook can reinstall the hook with the stored handle.
            HookImport32.ClearHook(Handle);
            if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
            {
                ZenriDex.Common.Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.Disable, 0, 0);
            }
        }

        public void EnableHook()
        {
            // Re-reads both keys from settings, so key changes made since SetHook take effect
            // here.
            HookImport32.SetHook(Handle, (int)Settings.VirtualKeyModifier, (int)Settings.AlternativeProfileKey);
            if (WOW64Detector.Is64Bit() && this.SubProcess64 != null && !this.SubProcess64.HasExited)
            {
                ZenriDex.Common.Win32.PostMessage(SubProcess64WindowHandle, WindowMessages.Enable, 0, 0);
            }
        }

        #region HookControl Singleton
        /// <summary>
        /// Gets the instance of this HookControl singleton.
        /// </summary>
        public static HookControl GetInstance()
        {
            // Created lazily on the first call; ProcessMessage also reaches the instance through
            // here.
            if (instance == null)
                instance = new HookControl();
            return instance;
        }
        #endregion
    }
}
