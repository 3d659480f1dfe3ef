namespace ZenriDex.Core.Communication
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Threading.Tasks;

    using Serilog;

    /// <summary>
    /// One instance of the server pipe: it waits for a client, reads its messages until the client
    /// leaves, then waits for the next one.
    /// </summary>
    public class NamedPipeServer : IDisposable
    {
        private readonly ILogger _logger;
        private readonly NamedPipeServerStream _pipe;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);
        private bool _disposed;

        public NamedPipeServer(ILogger logger, string pipeName, int maxInstances)
        {
            _logger = logger;
            // Byte mode: Mono has no message mode, so messages are framed (PipeStreamExtensions).
            _pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, maxInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            Listen();
        }

        public event EventHandler<byte[]> Received;

        public event EventHandler<ConnectionEventArgs> Connected;

        public event EventHandler<ConnectionEventArgs> Disconnected;

        /// <summary>
        /// Free to accept a client: no client is connected.
        /// </summary>
        public bool IsAvailable => ConnectionId == null;

        public string ConnectionId { get; private set; }

        /// <summary>
        /// Sends to the connected client; without one, or once it has left, nothing is sent (a
        /// broadcast reaches every instance). A write that fails while the pipe still counts as
        /// connected raises an IOException.
        /// </summary>
        public async Task Send(byte[] message)
        {
            await _writeLock.WaitAsync();
            try
            {
                if (ConnectionId != null)
                    await _pipe.WriteMessage(message, CancellationToken.None);
            }
            catch (IOException) when (!_pipe.IsConnected)
            {
                // The client has just left: like an instance without one, it gets nothing, and
                // Listen reports the disconnection.
            }
            finally
            {
                _writeLock.Release();
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _pipe.Dispose();
        }

        private async void Listen()
        {
            try
            {
                while (true)
                {
                    await _pipe.WaitForConnectionAsync();
                    ConnectionId = Guid.NewGuid().ToString();
                    Connected?.Invoke(this, new ConnectionEventArgs(ConnectionId));

                    await ReadUntilDisconnected();

                    var connectionId = ConnectionId;
                    await _writeLock.WaitAsync();
                    ConnectionId = null;
                    _pipe.Disconnect();
                    _writeLock.Release();
                    Disconnected?.Invoke(this, new ConnectionEventArgs(connectionId));
                }
            }
            catch (Exception) when (_disposed)
            {
            }
        }

        private async Task ReadUntilDisconnected()
        {
            try
            {
                byte[] message;
                while ((message = await _pipe.ReadMessage(CancellationToken.None)) != null)
                {
                    try
                    {
                        Received?.Invoke(this, message);
                    }
                    catch (Exception ex)
                    {
                        // A message that fails (e.g. does not decode) is dropped; the client stays.
                        _logger.Error(ex, "Failed to handle a message from {connectionId}", ConnectionId);
                    }
                }
            }
            catch (IOException ex)
            {
                _logger.Debug(ex, "Lost connection to {connectionId}", ConnectionId);
            }
        }
    }
}
