/*
 * Turns the next raising of an event into an awaitable task: a handler is attached, the first
 * event args complete the task, and the finally block detaches the handler whether the wait ends
 * by event, cancellation or exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenriDex.Core
{
    internal static class EventHelper
    {
        public static async Task<T> Once<T>(Action<EventHandler<T>> attach, Action<EventHandler<T>> detach)
        {
            // A token from a fresh source that is never cancelled, so this overload waits until
            // the event fires.
            return await Once<T>(attach, detach, new CancellationTokenSource().Token);
        }

        public static async Task<T> Once<T>(Action<EventHandler<T>> attach, Action<EventHandler<T>> detach, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<T>();

            using var registration = cancellationToken.Register(() => tcs.TrySetCanceled());
            EventHandler<T> handler = (sender, args) => tcs.TrySetResult(args);
            try
            {
                attach(handler);
                return await tcs.Task;
            }
            finally
            {
                detach(handler);
            }
        }
    }
}
