/*
 * Holds the event-driven services it is given and disposes each of them, in list order, when it is
 * itself disposed. It does not create or start them.
 */
using System;
using System.Collections.Generic;

namespace ZenriDex.Core.Events
{
    public class EventDriver : IDisposable
    {
        private readonly IList<IEventDrivenService> _eventDrivenServices;

        public EventDriver(IList<IEventDrivenService> eventDrivenServices)
        {
            _eventDrivenServices = eventDrivenServices;
        }

        public void Dispose()
        {
            foreach (var eventDrivenService in _eventDrivenServices)
                eventDrivenService.Dispose();
        }
    }
}
