/*
 * Registers the server side: options for the same per-session pipe name the client uses, one pipe
 * server manager, and its behaviors.
 */
using Caliburn.Micro;
using ZenriDex.Core.Communication;
using System.Diagnostics;

namespace ZenriDex.Core.IoC
{
    public class MessagingServerModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            var session = Process.GetCurrentProcess().SessionId;

            container.Instance(new NamedPipeServerManagerOptions(
                                   $"ZenriDex-session{session}", 4, 2, 8, 8));

            container.Singleton<NamedPipeServerManager>();

            container.Configure<NamedPipeServerManager>(server =>
            {
                // ClientCountBehavior and StateBehavior pair with the client's nested Client
                // variants; HubBehavior is server-only.
                server.Use<HubBehavior>();
                server.Use<ClientCountBehavior.Server>();
                server.Use<StateBehavior.Server>();
            });
        }
    }
}
