/*
 * Registers the client side of inter-process messaging: a JSON message protocol, one named-pipe
 * client for a per-session pipe on the local machine, and a message bus adapter that is decorated
 * for queueing.
 */
using Caliburn.Micro;
using ZenriDex.Core.Communication;
using System.Diagnostics;

namespace ZenriDex.Core.IoC
{
    public class MessagingClientModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // The session id in the pipe name keeps processes in different Windows sessions on
            // separate pipes, and the server module builds the same name.
            var session = Process.GetCurrentProcess().SessionId;

            container.Singleton<IMessageProtocol, JsonMessageProtocol>();
            container.Singleton<NamedPipeClient>(c => new NamedPipeClient(c.GetInstance<Serilog.ILogger>(),
                                                                          c.GetInstance<IMessageProtocol>(),
                                                                          $"ZenriDex-session{session}", "."),
                                                 client =>
                                                 {
                                                     client.Use<ClientCountBehavior.Client>();
                                                     client.Use<StateBehavior.Client>();
                                                 });
            container.Singleton<IMessageBus, NamedPipeMessageBusAdapter>();
            container.Decorate<IMessageBus, MessageBusQueueingDecorator>();
        }
    }
}
