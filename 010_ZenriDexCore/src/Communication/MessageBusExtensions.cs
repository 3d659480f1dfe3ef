/*
 * Adds typed subscriptions and request/response patterns on top of IMessageBus events. Subscribe
 * attaches a handler that ignores messages of other types. Request and RequestOne publish a
 * request and collect responses whose InResponseTo equals the request Id. Both go through
 * PublishWait, which hooks a temporary handler before publishing, completes a TaskCompletionSource
 * once a stop criterion is met, and races that against a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Communication
{
    public static class MessageBusExtensions
    {
        public static void Subscribe<T>(this IMessageBus bus, IHandleMessage<T> handler) where T : Message
        {
            bus.MessageReceived += (sender, message) =>
            {
                if (message is T)
                    handler.HandleMessage(message as T);
            };
        }

        public static void Subscribe<T>(this IMessageBus bus, IHandleMessageAsync<T> handler) where T : Message
        {
            // An async lambda attached to an event runs as async void, so exceptions from
            // HandleMessage do not reach whoever raised MessageReceived.
            bus.MessageReceived += async (sender, message) =>
            {
                if (message is T)
                    await handler.HandleMessage(message as T);
            };
        }

        public static async Task<IReadOnlyList<TResponse>> Request<TRequest, TResponse>(
            this IMessageBus bus,
            TRequest request,
            int expectedResponseCount = int.MaxValue,
            TimeSpan? timeout = default,
            bool throwOnTimeout = false)
            where TRequest : Request
            where TResponse : Response
        {
            // Listening stops once expectedResponseCount matching responses have arrived or the
            // count reaches the number of clients read at publish time. For example, with 3
            // clients and the default count, it stops after the third matching response. On
            // timeout, the responses gathered so far are returned.
            return await PublishWait<TResponse>(bus, request, response => response.InResponseTo == request.Id, (msg, count, receivers) => count < expectedResponseCount && count < receivers, timeout, throwOnTimeout);
        }

        public static async Task<TResponse> RequestOne<TRequest, TResponse>(
            this IMessageBus bus,
            TRequest request,
            TimeSpan? timeout = default)
            where TRequest : Request
            where TResponse : Response
        {
            // Request does not throw on timeout here, so an empty result makes First throw
            // InvalidOperationException instead.
            return (await Request<TRequest, TResponse>(bus, request, 1, timeout)).First();
        }

        public static async Task<TResponse> RequestOne<TRequest, TResponse>(
            this IMessageBus bus,
            TRequest request,
            Func<TResponse, bool> validator,
            TimeSpan? timeout = default)
            where TRequest : Request
            where TResponse : Response
        {
            // Stops at the first response that passes both the Id check and the validator.
            // throwOnTimeout keeps its default of true, so a timeout with no match raises
            // TimeoutException.
            return (await PublishWait<TResponse>(bus, request, response => response.InResponseTo == request.Id && validator(response), (msg, count, receivers) => count == 0, timeout)).First();
        }

        /// <summary>
        /// Publishes a message and waits for one or more responses.
        /// </summary>
        /// <param name="includeResponseFilter">Include messages that appear in the result.</param>
        /// <param name="continueListening">Criterion for when to stop listening, takes the last received message, the number of received, and number of available receivers as arguments.</param>
        /// <exception cref="TimeoutException"></exception>
        public static async Task<IReadOnlyList<T>> PublishWait<T>(
            this IMessageBus bus,
            Message message,
            Func<T, bool> includeResponseFilter,
            Func<T, int, int, bool> continueListening,
            TimeSpan? timeout = default,
            bool throwOnTimeout = true)
            where T : Message
        {
            var messages = new List<T>();

            // With no timeout given, the wait lasts int.MaxValue milliseconds (about 24.8 days),
            // the largest delay Task.Delay accepts.
            timeout ??= TimeSpan.FromMilliseconds(int.MaxValue);

            // The count is read before publishing, so clients that connect later do not raise the
            // number of responses awaited.
            var receivers = bus.ClientCount;
            var tcs = new TaskCompletionSource<ICollection<T>>();
            // A local function gives one delegate instance, so the same handler can be removed
            // from the event later.
            void HandleMessage(object sender, Message msg)
            {
                if (!(msg is T))
                    return;
                var response = (T) msg;

                if (includeResponseFilter(response))
                    messages.Add(response);

                // The criterion runs for every T message, including ones the filter rejected, but
                // the count only includes accepted ones.
                if (!continueListening(response, messages.Count, receivers))
                {
                    bus.MessageReceived -= HandleMessage;
                    // TrySetResult does not throw if a second message arrives before the handler
                    // is fully detached.
                    tcs.TrySetResult(messages);
                }
            }

            // Subscribing before Publish means a reply raised synchronously during Publish is not
            // missed.
            bus.MessageReceived += HandleMessage;
            bus.Publish(message);
            var winner = await Task.WhenAny(tcs.Task, Task.Delay(timeout.Value));
            // Detaches the handler on both outcomes, because on timeout the handler never removed
            // itself.
            bus.MessageReceived -= HandleMessage;

            if (winner == tcs.Task)
                return (await tcs.Task).ToArray();
            else
            {
                if (throwOnTimeout)
                    throw new TimeoutException("Did not receive responses in time");
                else
                    return messages.ToArray();
            }
        }

        /// <summary>
        /// Publishes a message and waits for any response.
        /// </summary>
        /// <exception cref="TimeoutException"></exception>
        public static async Task<T> PublishWait<T>(
            this IMessageBus bus,
            Message message)
            where T : Message
        {
            // Every T message is accepted and listening stops after the first one. If none arrives
            // within the default int.MaxValue-millisecond wait, TimeoutException is thrown.
            return (await PublishWait<T>(bus, message, msg => true, (msg, count, receivers) => count == 0 && count < receivers)).FirstOrDefault();
        }
    }
}
