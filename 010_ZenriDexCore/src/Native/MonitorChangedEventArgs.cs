/*
 * Event arguments that carry the one monitor a monitor change affected.
 */
using System;

namespace ZenriDex.Core.Native
{
    public class MonitorChangedEventArgs : EventArgs
    {
        internal MonitorChangedEventArgs(Monitor affected)
        {
            Affected = affected;
        }

        public Monitor Affected { get; }
    }
}
