/*
 * Event arguments that carry an incoming data object and a settable Handled flag for subscribers.
 */
using System;

namespace ZenriDex.Core.Communication
{
    public class BeforeReceiveEventArgs : EventArgs
    {
        public BeforeReceiveEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; }
        public bool Handled { get; set; }
    }
}
