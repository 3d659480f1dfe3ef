/*
 * Blocks the calling thread, polling every 100 ms, until a debugger attaches or 30 seconds pass,
 * after which Debug.Fail reports the timeout and the wait ends.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace ZenriDex.Core
{
    public static class DebugHelper
    {
        public static void WaitForDebuggerToAttach()
        {
            var waitTimeout = TimeSpan.FromSeconds(30);
            var timeout = DateTime.Now.Add(waitTimeout);

            while (!Debugger.IsAttached)
            {
                if (DateTime.Now >= timeout)
                {
                    Debug.Fail($"Waited for {waitTimeout} but nobody attached a debugger.");
                    break;
                }

                Thread.Sleep(100);
            }
        }
    }
}
