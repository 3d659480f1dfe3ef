/*
 * Decides at startup whether the program runs, quits or starts hidden. The constructor checks for
 * another copy in the same session and applies the user setting, CLAP verbs then adjust the flags,
 * and callers read the three properties afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CLAP;
using ZenriDex.Native;

namespace ZenriDex
{
	/// <summary>
	/// command line parser for ZenriDex
	/// </summary>
    class CommandLineParser
    {
        private readonly UserSettings _settings;

        public CommandLineParser()
        {
            _settings = UserSettings.Instance;
            StartInBackground = false;
            ShowTerminateMessage = IsProgramAlreadyRunning();
            ShouldTerminate = ShowTerminateMessage;

            // When the setting allows a second copy, both flags are cleared so startup continues.
            if (!_settings.AllowStartWhileRunning) return;
            ShowTerminateMessage = false;
            ShouldTerminate = false;
        }

        public bool ShowTerminateMessage { get; private set; }
        public bool ShouldTerminate { get; private set; }
        public bool StartInBackground { get; private set; }

        public void StartHidden()
        {
            StartInBackground = true;
        }

        [Verb]
		public void Terminate()
		{
			var wnd = WindowManager.Current.FindWindow(null, "ZenriDex main window");
			// Asks the running window to close, then waits for its process to exit.
			wnd.PostMessage(WindowMessages.Terminate, IntPtr.Zero, IntPtr.Zero);
			try {
				var process = wnd.Process;
				if (process != null) {
					process.WaitForExit();
				}
			} catch (Win32Exception) {
			}
			// The running copy was closed on request, so this instance quits without the message.
			ShowTerminateMessage = false;
            ShouldTerminate = true;
		}

        [Verb(IsDefault = true)]
        public void Default([Aliases("-start-hidden")][CLAP.DefaultValue(false)]bool startHidden)
        {
            StartInBackground = startHidden;
        }

        private bool IsProgramAlreadyRunning()
        {
            string processName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.ModuleName);
            var currentProcess = Process.GetCurrentProcess();
            // A copy in another session, or this process itself, does not count.
            return Process.GetProcessesByName(processName).Any(p => p.Id != currentProcess.Id && p.SessionId == currentProcess.SessionId);
        }
    }
}
