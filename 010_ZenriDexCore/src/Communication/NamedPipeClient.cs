/*
 * Connects a process to a server pipe, sends it encoded messages and raises the decoded messages
 * it sends back. Connect must be called first. It waits for the server, then starts Listen in the
 * background. Listen reads messages until ReadMessage returns null or the pipe fails, and hands
 * each one to Receive. Receive raises BeforeReceive, then Received unless a handler set Handled.
 * Send encodes each message, then writes it under a shared lock.
 */
namespace ZenriDex.Core.Communication
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Threading.Tasks;

    using Serilog;

    /// <summary>
    /// A process's connection to the server pipe: sends messages to it and raises what it sends
    /// back, first as BeforeReceive, then, unless a handler took the message, as Received.
    /// </summary>
    public class NamedPipeClient : BehaviorDriver<IClientBehavior, NamedPipeClient>, IDisposable
    {
        private readonly ILogger _logger;
        private readonly IMessageProtocol _protocol;
        private readonly NamedPipeClientStream _pipe;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        public NamedPipeClient(ILogger logger, IMessageProtocol protocol, string pipeName, string serverName)
        {
            _logger = logger;
            _protocol = protocol;
            _pipe = new NamedPipeClientStream(serverName, pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        public event EventHandler<BeforeReceiveEventArgs> BeforeReceive;

        public event EventHandler<MessageEventArgs> Received;

        /// <summary>
        /// Waits until the server is there, then starts receiving.
        /// </summary>
        public async Task Connect()
        {
            await _pipe.ConnectAsync();
            // Listen is async void and is not awaited, so Connect returns once the pipe is
            // connected while reading goes on in the background.
            Listen();
        }

        public async Task Send(object message)
        {
            // Encoding happens before the lock is taken, so a message that fails to encode throws
            // without holding up other senders.
            var bytes = _protocol.Encode(message);
            // One message at a time, so that their frames do not interleave.
            await _writeLock.WaitAsync();
            try
            {
                await _pipe.WriteMessage(bytes, CancellationToken.None);
            }
            finally
            {
                // The lock is released in finally, so a failed write does not leave later Sends
                // waiting forever.
                _writeLock.Release();
            }
        }

        public void Dispose()
        {
            _pipe.Dispose();
        }

        private async void Listen()
        {
            try
            {
                byte[] bytes;
                while ((bytes = await _pipe.ReadMessage(CancellationToken.None)) != null)
                {
                    try
                    {
                        // A decode failure or a throwing handler is logged and skipped, and the
                        // loop reads on. Handlers run inside this loop, so a slow handler delays
                        // the next read.
                        Receive(_protocol.Decode(bytes));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Failed to handle a message from the server");
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }

            // This is reached when ReadMessage returns null and after an IOException or
            // ObjectDisposedException. Nothing here reconnects.
            _logger.Debug("Lost connection to the server");
        }

        private void Receive(object message)
        {
            // All BeforeReceive handlers share one args object, so any handler that sets Handled
            // stops Received for this message.
            var before = new BeforeReceiveEventArgs(message);
            BeforeReceive?.Invoke(this, before);

            if (!before.Handled)
            {
                Received?.Invoke(this, new MessageEventArgs(message));
            }
        }
    }
}
