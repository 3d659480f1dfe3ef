/*
 * Tells clients how many clients the pipe server has. The server side broadcasts a
 * ClientCountMessage on every connect and every disconnect. The client side catches that message
 * in its BeforeReceive event, stores the count and sets Handled. The message type is private, so
 * only these two classes create or recognise it.
 */
namespace ZenriDex.Core.Communication
{
    public static class ClientCountBehavior
    {
        public class Server : IServerBehavior
        {
            private NamedPipeServerManager _pipe;

            /// <summary>
            /// Setup has to run before any connection event, because ChangeDetected reads _pipe.
            /// </summary>
            public void Setup(NamedPipeServerManager pipe)
            {
                _pipe = pipe;
                pipe.Connected += ChangeDetected;
                pipe.Disconnected += ChangeDetected;
            }

            private async void ChangeDetected(object sender, ConnectionEventArgs e)
            {
                await _pipe.Broadcast(new ClientCountMessage(_pipe.ClientCount));
            }
        }

        public class Client : IClientBehavior
        {
            public int ClientCount { get; private set; }

            public void Setup(NamedPipeClient pipe)
            {
                pipe.BeforeReceive += BeforeReceive;
            }

            private void BeforeReceive(object sender, BeforeReceiveEventArgs e)
            {
                if (e.Data is ClientCountMessage message)
                {
                    ClientCount = message.Clients;
                    e.Handled = true;
                }
            }
        }

        private class ClientCountMessage
        {
            public ClientCountMessage(int clients)
            {
                Clients = clients;
            }

            public int Clients { get; }
        }
    }
}
