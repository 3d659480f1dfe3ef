/*
 * The "ping" verb connects the injected bus, sends one Ping, prints the reply count and each
 * reply's Sender, and disposes the bus in a finally block even if a step throws.
 */
using System.Threading.Tasks;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.CLI
{
    /// <summary>
    /// Program picks this class when the first argument is exactly "ping".
    /// </summary>
    [Verb("ping")]
    internal class PingVerb : IVerb
    {
        private readonly IMessageBus _bus;

        public PingVerb(IMessageBus bus)
        {
            _bus = bus;
        }

        public async Task Execute(string[] arguments)
        {
            try
            {
                await _bus.Connect();

                var pongs = await _bus.Request<Ping, Pong>(new Ping());
                System.Console.WriteLine($"Received responses from {pongs.Count} parts: ");
                foreach (var pong in pongs)
                {
                    System.Console.WriteLine($"- {pong.Sender}");
                }
            }
            finally
            {
                _bus.Dispose();
            }
        }
    }
}
