/*
 * Immutable settings for the pipe server pool: the pipe name, how many servers to create at start,
 * the lower and upper bounds on idle servers, and a cap on all servers.
 */
namespace ZenriDex.Core.Communication
{
    public class NamedPipeServerManagerOptions
    {
        public NamedPipeServerManagerOptions(
            string pipeName,
            int initialThreads = 4,
            int minimumAvailableThreads = 2,
            int maximumAvailableThreads = 8,
            int maximumThreads = 128)
        {
            PipeName = pipeName;
            InitialThreads = initialThreads;
            MinimumAvailableThreads = minimumAvailableThreads;
            MaximumAvailableThreads = maximumAvailableThreads;
            MaximumThreads = maximumThreads;
        }

        public string PipeName { get; }

        public int InitialThreads { get; }

        /// <summary>
        /// Number of idle servers the pool is topped up to after each new connection.
        /// </summary>
        public int MinimumAvailableThreads { get; }

        /// <summary>
        /// Idle servers above this count are disposed after a disconnect or a failed send.
        /// </summary>
        public int MaximumAvailableThreads { get; }

        public int MaximumThreads { get; }
    }
}
