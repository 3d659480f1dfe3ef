/*
 * Runs an action once after calls to Trigger stop arriving for the given interval in milliseconds;
 * each Trigger restarts the timer, so a burst of calls yields one run, on the timer's thread-pool
 * thread.
 */
using System;
using System.Timers;

namespace ZenriDex.Core.Native
{
    internal class DebounceDispatcher
    {
        private readonly Timer _timer;
        private readonly Action _action;

        public DebounceDispatcher(int interval, Action action)
        {
            _action = action;
            _timer = new Timer(interval);
            _timer.Elapsed += TimerElapsed;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps the auto-resetting timer from firing again, so the action runs
            // once per burst.
            _timer.Stop();
            _action();
        }

        public void Trigger()
        {
            _timer.Stop();
            _timer.Start();
        }
    }
}
