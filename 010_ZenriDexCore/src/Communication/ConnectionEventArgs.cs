/*
 * Event arguments carrying the identifier of the connection that an event concerns.
 */
using System;

namespace ZenriDex.Core.Communication
{
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(string connectionId)
        {
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; }
    }
}
