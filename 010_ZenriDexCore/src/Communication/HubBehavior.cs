namespace ZenriDex.Core.Communication
{
    public class HubBehavior : IServerBehavior
    {
        public void Setup(NamedPipeServerManager pipe)
        {
            // Async lambda on an event: broadcast failures are not awaited by the raiser.
            pipe.Received += async (sender, args) =>
            {
                // just broadcast it to everyone who is connected
                await pipe.Broadcast(args.Message);
            };
        }
    }
}
