/*
 * Keeps a pool of named pipe servers on one pipe name, growing and shrinking it so a few idle
 * servers stay ready for new clients, and maps connection ids to the servers holding them.
 * Incoming bytes are decoded by the protocol and raised first as BeforeReceive, then as Received
 * unless a handler marked them handled. A connection triggers topping up idle servers; a
 * disconnect or failed send triggers trimming them. The server list is guarded by _lock, while the
 * connection map is a concurrent dictionary used without it.
 */
namespace ZenriDex.Core.Communication
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    using Serilog;

    public class NamedPipeServerManager : BehaviorDriver<IServerBehavior, NamedPipeServerManager>, IDisposable
    {
        private readonly IMessageProtocol _protocol;
        private readonly ILogger _logger;
        private readonly NamedPipeServerManagerOptions _options;
        private readonly ConcurrentDictionary<string, NamedPipeServer> _connections;
        private readonly object _lock = new object();
        /// <summary>
        /// Holds idle and connected servers alike; the pool methods change it only while holding
        /// _lock.
        /// </summary>
        private IList<NamedPipeServer> Servers { get; } = new List<NamedPipeServer>();

        public NamedPipeServerManager(IMessageProtocol protocol, ILogger logger, NamedPipeServerManagerOptions options = default)
        {
            _protocol = protocol;
            _logger = logger;
            _connections = new ConcurrentDictionary<string, NamedPipeServer>();
            // Defaults: 4 servers at start, at least 2 and at most 8 idle, 128 in total; the
            // arguments are named because their order differs from the options constructor's
            // parameter order.
            _options = options ?? new NamedPipeServerManagerOptions("default", initialThreads: 4, maximumAvailableThreads: 8, minimumAvailableThreads: 2, maximumThreads: 128);

            // With the defaults, an empty pool gets 4 new servers here, unless MaximumThreads is
            // lower.
            EnsureMinimumAvailable(_options.InitialThreads);
        }

        public event EventHandler<BeforeReceiveEventArgs> BeforeReceive;

        public event EventHandler<ServerMessageEventArgs> Received;

        public event EventHandler<ConnectionEventArgs> Connected;

        public event EventHandler<ConnectionEventArgs> Disconnected;

        public int ClientCount { get { lock (_lock) { return Servers.Count(s => !s.IsAvailable); } } }

        public int ServerCount => Servers.Count;

        /// <summary>
        /// Returns a copy of the ids taken at the time of the call, so later connects and
        /// disconnects do not change it.
        /// </summary>
        public IReadOnlyList<string> ConnectedClients => new ReadOnlyCollection<string>(_connections.Keys.ToList());

        public async Task Send(string connectionId, object message)
        {
            // An unknown connection id is silently ignored, and nothing is encoded or sent.
            if (_connections.TryGetValue(connectionId, out var server))
            {
                var bytes = _protocol.Encode(message);

                try
                {
                    await server.Send(bytes);
                }
                catch (IOException)
                {
                    // Connection was already lost before we could dispose of the pipe server
                    _logger.Debug("Lost connection to {connectionId}", server.ConnectionId);
                    // These are the same steps OnServerDisconnected takes, and TryRemove lets only
                    // one of the two paths raise Disconnected for an id.
                    EnsureMaximumAvailable();
                    if (server.ConnectionId != null && _connections.TryRemove(server.ConnectionId, out _))
                    {
                        Disconnected?.Invoke(this, new ConnectionEventArgs(server.ConnectionId));
                    }
                }
            }
        }

        public async Task Broadcast(object message)
        {
            List<NamedPipeServer> servers;
            lock (_lock)
            {
                // Copying under the lock lets the sends run without holding it, so pool changes
                // during a broadcast cannot break the enumeration.
                servers = Servers.ToList();
            }

            var bytes = _protocol.Encode(message);
            // The message is encoded once and sent to every server, including those with no
            // client; one failing send faults the returned task once all sends have finished.
            await Task.WhenAll(servers.Select(s => s.Send(bytes)));
        }

        public void Dispose()
        {
            List<NamedPipeServer> servers;
            lock (_lock)
            {
                servers = Servers.ToList();
            }

            foreach (var server in servers)
            {
                server.Dispose();
            }
        }

        private void OnServerReceived(object sender, byte[] bytes)
        {
            var server = sender as NamedPipeServer;
            object message;

            try
            {
                message = _protocol.Decode(bytes);
            }
            catch (Exception ex)
            {
                // Decode failures are wrapped in one exception type, which propagates back into
                // the server that raised the event.
                throw new ProtocolViolationException(ex);
            }

            var before = new BeforeReceiveEventArgs(message);
            // BeforeReceive handlers run first and can set Handled to keep Received from being
            // raised for this message.
            BeforeReceive?.Invoke(this, before);

            if (!before.Handled)
            {
                Received?.Invoke(
                    this,
                    new ServerMessageEventArgs(message, server?.ConnectionId));
            }
        }

        private void OnServerConnected(object sender, ConnectionEventArgs args)
        {
            var server = sender as NamedPipeServer;
            // The newly connected server is no longer idle, so the pool is topped up to
            // MinimumAvailableThreads idle servers (2 with the defaults).
            EnsureMinimumAvailable();
            // A reused connection id is pointed at the new server instead of failing.
            _connections.AddOrUpdate(args.ConnectionId, _ => server, (_, __) => server);

            _logger.Debug("{connectionId} connected", args.ConnectionId);
            Connected?.Invoke(this, args);
        }

        private void OnServerDisconnected(object sender, ConnectionEventArgs args)
        {
            _logger.Debug("Lost connection to {connectionId}", args.ConnectionId);
            EnsureMaximumAvailable();
            // TryRemove succeeds only for the first caller, so Disconnected fires once per id even
            // when a failed send already handled it.
            if (args.ConnectionId != null && _connections.TryRemove(args.ConnectionId, out _))
            {
                Disconnected?.Invoke(this, args);
            }
        }

        private void EnsureMinimumAvailable(int count)
        {
            lock (_lock)
            {
                // Both counts are rechecked on every pass, and the loop stops at MaximumThreads,
                // so fewer than count servers may end up idle.
                while (Servers.Count(s => s.IsAvailable) < count && Servers.Count < _options.MaximumThreads)
                {
                    _logger.Debug("Creating pipe server.");
                    var server = new NamedPipeServer(_logger, _options.PipeName, 254);
                    server.Received += this.OnServerReceived;
                    server.Connected += this.OnServerConnected;
                    server.Disconnected += this.OnServerDisconnected;
                    Servers.Add(server);
                }
            }
        }

        private void EnsureMinimumAvailable() => EnsureMinimumAvailable(_options.MinimumAvailableThreads);

        private void EnsureMaximumAvailable()
        {
            lock (_lock)
            {
                var available = Servers.Where(s => s.IsAvailable).ToList();
                // Only idle servers beyond the cap are disposed: 11 idle with a cap of 8 removes
                // the first 3 in list order.
                if (available.Count > _options.MaximumAvailableThreads)
                {
                    // The list being enumerated is a separate copy, which is why servers can be
                    // removed from Servers inside this loop.
                    var obsolete = available.Take(available.Count - _options.MaximumAvailableThreads);

                    foreach (var server in obsolete)
                    {
                        _logger.Debug("Removing pipe server.");
                        server.Dispose();
                        Servers.Remove(server);
                    }
                }
            }
        }
    }
}
