using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ZenriDex.Resources;

namespace ZenriDex.SelfTest
{
    /// <summary>
    /// Abstract base class for self tests that use ZenriDex.Helper.exe.
    /// </summary>
    internal abstract class HelperTestBase : ITest
    {
        /// <summary>
        /// Exit codes from self test.
        /// </summary>
        private enum ExitCode
        {
            /// <summary>
            /// Unknown error.
            /// </summary>
            Error = -1,

            /// <summary>
            /// Insufficient privileges.
            /// </summary>
            AccessDenied = -2
        }

        private readonly string _verb;

        /// <summary>
        /// Creates a new instance of the <see cref="HelperTestBase"/> class.
        /// </summary>
        /// <param name="verb">The verb to start the helper with.</param>
        /// <param name="sendStartMessage">Whether to send the START self test message to the spawned instance or not.</param>
        protected HelperTestBase(string verb, bool sendStartMessage = true)
        {
            SendStartMessage = sendStartMessage;
            _verb = verb;
        }

        /// <summary>
        /// Gets whether to send the START self test message to the helper or not.
        /// </summary>
        public bool SendStartMessage { get; private set; }

        /// <summary>
        /// Runs the self test.
        /// </summary>
        /// <param name="bitness">Whether to run as 32-bit or 64-bit.</param>
        /// <param name="elevation">Whether to test elevated or deelevated.</param>
        /// <returns></returns>
        public async Task<TestResult> RunAsync(Windows.Bitness bitness, Windows.UserAccountControlElevation elevation)
        {
            // Only a file name; it resolves through WorkingDirectory below.
            var helperExe = bitness == Windows.Bitness.X64 ? "ZenriDex.Helper64.exe" : "ZenriDex.Helper32.exe";
            var startInfo = new ProcessStartInfo(helperExe, _verb);
            // With the .NET Framework default of UseShellExecute, a relative file name is looked
            // up in WorkingDirectory. This points it at the folder holding this assembly.
            startInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(HelperTestBase)).Location);

            // Task.Run keeps the blocking WaitForInputIdle off the caller's thread.
            var exitCode = await Task.Run(async () =>
            {
                Process process = null;

                try
                {
                    process = elevation == Windows.UserAccountControlElevation.Deelevated
                        ? Hook.UserAccountControl.CreateProcessAsStandardUser(startInfo)
                        : Process.Start(startInfo);

                    // Stays AccessDenied (-2) unless the Exited handler runs before the wait below
                    // ends.
                    int code = Convert.ToInt32(ExitCode.AccessDenied);

                    // Released once by the Exited handler and taken by the wait below.
                    var signal = new SemaphoreSlim(0, 1);

                    process.Exited += (sender, args) =>
                    {
                        try { code = (sender as Process).ExitCode; }
                        finally { signal.Release(); }
                    };

                    // Enabled only after the handler is attached, so an exit right after start
                    // still reaches it.
                    process.EnableRaisingEvents = true;

                    // Wait for ZenriDex.Helper.exe to complete its initialization
                    // If the process has not read the start self test message at this point,
                    // sending the message would cause the CBT hook to not be tested
                    process.WaitForInputIdle();

                    // KeyboardTest turns this off; HookTest sends the message.
                    if (SendStartMessage)
                    {
                        // It may take a little while for the window to initialize, so wait a little
                        await Task.Delay(TimeSpan.FromMilliseconds(100));
                        // Posted rather than sent, so this call does not wait on the helper's
                        // message loop.
                        Native.WindowManager.Current.FromHandle(process.MainWindowHandle).PostMessage(WindowMessages.StartTest, IntPtr.Zero, IntPtr.Zero);
                    }

                    // Wait for the process to exit or timeout
                    await signal.WaitAsync(TimeSpan.FromMilliseconds(500));
                    process.Refresh();

                    // After 500 ms the current code is returned whether or not the helper exited.
                    return code;
                }
                catch (Win32Exception) { return Convert.ToInt32(ExitCode.AccessDenied); }
                catch (Exception) { return Convert.ToInt32(ExitCode.Error); }
                finally
                {
                    // Runs on every path, so no helper is left running after the test.
                    try
                    {
                        // Make sure helper is closed
                        if (process != null && !process.HasExited)
                            process.Kill();
                    }
                    catch (Win32Exception) { }
                    if (process != null)
                        process.Dispose();
                }
            });

            // Status starts as Error, so -1 and any other negative code not handled below report
            // Error.
            var result = new TestResult { Bitness = bitness, Elevation = elevation, Status = TestResultStatus.Error, Test = this };

            // -2 also comes from a Win32Exception, for example when the helper cannot be started.
            if (exitCode == Convert.ToInt32(ExitCode.AccessDenied))
            {
                result.Status = TestResultStatus.Info;
                result.Description = CommonResources.sSelfTestStoppedBecauseOfPrivileges;
            }
            
            // Only non-negative codes are passed to the subclass.
            if (exitCode >= 0)
            {
                result.Status = InterpretExitCode(exitCode);
            }

            return result;
        }

        /// <summary>
        /// Gets the title of the self test.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Gets a description of the self test.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Interprets the exit code from ZenriDex.Helper.exe.
        /// </summary>
        /// <param name="exitCode">The exit code to interpret.</param>
        /// <returns>A value from <see cref="TestResultStatus"/> that represents the test status for the self test.</returns>
        protected abstract TestResultStatus InterpretExitCode(int exitCode);
    }
}
