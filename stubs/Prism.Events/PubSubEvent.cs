// Replacement for the Prism MVVM library: event without a payload.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event without a payload.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// Subscribes on the publisher's thread.
        /// </summary>
        public void Subscribe(Action action)
        {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Subscribes on the given thread.
        /// </summary>
        public void Subscribe(Action action, ThreadOption threadOption)
        {
            InternalSubscribe(action, threadOption);
        }

        /// <summary>
        /// Removes a subscriber.
        /// </summary>
        public void Unsubscribe(Action action)
        {
            InternalUnsubscribe(action);
        }

        /// <summary>
        /// Calls every subscriber.
        /// </summary>
        public void Publish()
        {
            InternalPublish(action => ((Action)action)());
        }
    }
}
