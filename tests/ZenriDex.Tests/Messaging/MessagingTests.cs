/*
 * Tests the message bus between separate containers that share one hub. The tests cover a
 * published message reaching another client with its sender, state replayed to a client that joins
 * late, client counts, request and response pairing, and how JsonMessageProtocol handles bad bytes
 * and exceptions. Each client is a fresh SimpleContainer with SharedModule, pointed at the test's
 * pipe before the base class connects it. Next subscribes to a bus before the message it waits for
 * is published, so nothing is missed.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.IoC;
using Message = ZenriDex.Core.Communication.Messages.Message;

namespace ZenriDex.Tests.Messaging
{
    /// <summary>
    /// Processes built from the program's modules, talking through real pipes: the hub is a core's
    /// container (SharedModule and MessagingServerModule), the clients are other processes'
    /// containers (SharedModule); only the pipe name is the test's own.
    /// </summary>
    public class MessagingTests : HubTestBase
    {
        [Fact]
        public async Task PublishedMessageReachesOtherClientsWithItsTypeAndSender()
        {
            var companion = await Connect(ApplicationPart.CompanionX64);
            var cli = await Connect(ApplicationPart.CommandLine);
            // The subscription is made before Publish, so the message cannot arrive before anyone
            // listens. The task is awaited only after publishing.
            var received = Next<EnableHookMessage>(companion);

            cli.Publish(new EnableHookMessage(true));

            var message = await received;
            Assert.True(message.Enable);
            Assert.Equal(ApplicationPart.CommandLine, message.Sender);
        }

        [Fact]
        public async Task StateMessageIsReplayedToALateClient()
        {
            var core = await Connect(ApplicationPart.Core);
            core.Publish(new HotkeyStateMessage(new[] { "recipe" }));
            // Waiting until the hub's StateBehavior.Server holds the message makes sure it is
            // stored before the late client joins; otherwise the join would race the publish.
            await WaitFor(() => _hub.Get<StateBehavior.Server>().Messages.Count == 1);

            var late = await Connect(ApplicationPart.UserInterface);

            await WaitFor(() => late.GetStateMessage<HotkeyStateMessage>(HotkeyStateMessage.KeyName) != null);
            Assert.Equal(new[] { "recipe" }, late.GetStateMessage<HotkeyStateMessage>(HotkeyStateMessage.KeyName).DisabledRecipes);
        }

        [Fact]
        public async Task ClientCountFollowsConnectsAndDisconnects()
        {
            var first = await Connect(ApplicationPart.Core);
            var second = await Connect(ApplicationPart.CompanionX86);
            // Both clients are counted, so the first sees 2 once the second joins and 1 after the
            // second is disposed.
            await WaitFor(() => first.ClientCount == 2);

            second.Dispose();
            await WaitFor(() => first.ClientCount == 1);
        }

        [Fact]
        public async Task RequestGetsItsResponse()
        {
            await Connect(ApplicationPart.Core);
            var cli = await Connect(ApplicationPart.CommandLine);

            // Every part answers a ping, the pinger too.
            var request = new Ping();
            // The filter picks the core's pong out of the answers, because the command line's own
            // pong comes back too.
            var response = await cli.RequestOne<Ping, Pong>(request, pong => pong.Sender == ApplicationPart.Core, Timeout);

            Assert.Equal(request.Id, response.InResponseTo);
            Assert.Equal(ApplicationPart.Core, response.Sender);
        }

        [Fact]
        public void UndecodableBytesRaiseProtocolViolation()
        {
            var protocol = new JsonMessageProtocol();

            Assert.Throws<ProtocolViolationException>(() => protocol.Decode(Encoding.UTF8.GetBytes("{ not json")));
            // Well-formed JSON that names a type that cannot be resolved must fail the same way as
            // malformed text.
            Assert.Throws<ProtocolViolationException>(() => protocol.Decode(Encoding.UTF8.GetBytes("{ \"$type\": \"No.Such.Type, ZenriDex.Core\" }")));
        }

        [Fact]
        public void ExceptionThatJsonCannotRebuildArrivesWithItsMessage()
        {
            var protocol = new JsonMessageProtocol();

            // The exception passes through Encode and Decode, and only its message text is
            // checked, not its type.
            var decoded = (ZenriDex.Core.Commands.CommandResponse)protocol.Decode(protocol.Encode(
                new ZenriDex.Core.Commands.CommandResponse { Exception = new System.Net.Http.HttpRequestException("Connection refused") }));

            Assert.Equal("Connection refused", decoded.Exception.Message);
        }

        /// <summary>
        /// A process's bus as SharedModule makes it.
        /// </summary>
        private Task<IMessageBus> Connect(ApplicationPart part)
        {
            var container = new SimpleContainer().Use<SharedModule>();
            UseTestPipe(container, part);
            return Connect(container);
        }

        private static async Task<T> Next<T>(IMessageBus bus) where T : Message
        {
            var received = new TaskCompletionSource<T>();
            bus.MessageReceived += (sender, message) =>
            {
                // Messages of other types are skipped. TrySetResult keeps later matches from
                // throwing once the first one has completed the task.
                if (message is T typed)
                    received.TrySetResult(typed);
            };
            // The task is awaited through Bounded first, and its value is taken afterwards.
            await Bounded(received.Task);
            return await received.Task;
        }
    }
}
