/*
 * Payload-free Prism event signalling that a countdown has finished.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class CountDownCompletedEvent : PubSubEvent
    {
    }
}
