/*
 * Pairs a decoded message with the connection id of the server it came from; the id may be null.
 */
namespace ZenriDex.Core.Communication
{
    public class ServerMessageEventArgs : MessageEventArgs
    {
        public ServerMessageEventArgs(object message, string connectionId) : base(message)
        {
            this.ConnectionId = connectionId;
        }

        public string ConnectionId { get; }
    }
}
