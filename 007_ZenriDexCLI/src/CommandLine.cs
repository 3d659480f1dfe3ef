/*
 * Connects the message bus, sends one Ping and prints how many Pong replies came back, disposing
 * the bus in a finally block even if connecting or the request throws.
 */
using System.Threading.Tasks;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.CLI
{
    internal class CommandLine
    {
        public CommandLine(IMessageBus bus)
        {
            Bus = bus;
        }

        protected IMessageBus Bus { get; }

        public async Task Run(string[] args)
        {
            try
            {
                await Bus.Connect();
                var pongs = await Bus.Request<Ping, Pong>(new Ping());
                System.Console.WriteLine(pongs.Count);
            }
            finally
            {
                Bus.Dispose();
            }
        }
    }
}
