// Replacement for the Prism MVVM library: source of the application's events.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Creates each event type once; UIThread subscribers run on the context current when this was created.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        /// <summary>
        /// Gets the single instance of the event type, creating it on first use.
        /// </summary>
        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEvent), out EventBase existing))
                {
                    existing = new TEvent { SynchronizationContext = _synchronizationContext };
                    _events.Add(typeof(TEvent), existing);
                }

                return (TEvent)existing;
            }
        }
    }
}
