/*
 * Declares checks on whether UAC is enabled and the process is elevated, and a Try-style launcher
 * that returns a bool and gives back the Process through an out parameter.
 */
using System.Diagnostics;

namespace ZenriDex.Core.UAC
{
    public interface IUserAccountControl
    {
        bool IsEnabledOnMachine { get; }
        bool IsCurrentProcessElevated { get; }
        bool TryRun(ProcessStartInfo startInfo, bool elevated, out Process process);
    }
}
