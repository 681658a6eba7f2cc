// Replacement for the Prism MVVM library: subscriber list shared by the event types.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Holds an event's subscribers (strong references) and calls them on publish.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<(Delegate Action, ThreadOption Thread)> _subscriptions = new List<(Delegate, ThreadOption)>();

        /// <summary>
        /// The UI thread's context, given by the EventAggregator; UIThread subscribers run inline when null.
        /// </summary>
        internal SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Adds a subscriber.
        /// </summary>
        protected void InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            lock (_subscriptions)
            {
                _subscriptions.Add((action, threadOption));
            }
        }

        /// <summary>
        /// Removes the first subscriber equal to the given delegate.
        /// </summary>
        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                int index = _subscriptions.FindIndex(subscription => subscription.Action.Equals(action));
                if (index >= 0)
                {
                    _subscriptions.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Calls every subscriber through the given invoker, on the thread each one asked for.
        /// </summary>
        protected void InternalPublish(Action<Delegate> invoke)
        {
            (Delegate Action, ThreadOption Thread)[] subscriptions;
            lock (_subscriptions)
            {
                subscriptions = _subscriptions.ToArray();
            }

            foreach ((Delegate action, ThreadOption thread) in subscriptions)
            {
                if (thread == ThreadOption.UIThread && SynchronizationContext != null)
                {
                    SynchronizationContext.Post(_ => invoke(action), null);
                }
                else
                {
                    invoke(action);
                }
            }
        }
    }
}
