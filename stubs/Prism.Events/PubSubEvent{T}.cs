// Replacement for the Prism MVVM library: event with a payload.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event that hands a payload to its subscribers.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>
        /// Subscribes on the publisher's thread.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            InternalSubscribe(action, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Calls every subscriber with the payload.
        /// </summary>
        public void Publish(TPayload payload)
        {
            InternalPublish(action => ((Action<TPayload>)action)(payload));
        }
    }
}
