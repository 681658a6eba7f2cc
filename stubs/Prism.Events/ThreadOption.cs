// Replacement for the Prism MVVM library: where an event subscriber runs.
namespace Prism.Events
{
    /// <summary>
    /// The thread on which a subscriber is called.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>On the thread that publishes.</summary>
        PublisherThread,

        /// <summary>Posted to the UI thread's synchronization context.</summary>
        UIThread
    }
}
