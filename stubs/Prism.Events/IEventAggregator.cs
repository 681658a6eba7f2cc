// Replacement for the Prism MVVM library: source of the application's events.
namespace Prism.Events
{
    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gets the single instance of the event type.
        /// </summary>
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }
}
