using System;

namespace ZenriDex.Core
{
    /// <summary>
    /// A service that works only by reacting to events (bus messages, hooks, timers). EventDriver
    /// resolves every registration, which is what starts them, and disposes them with it.
    /// </summary>
    public interface IEventDrivenService : IDisposable
    {
    }
}
