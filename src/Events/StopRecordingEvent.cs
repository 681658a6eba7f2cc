/*
 * Payload-free Prism event marking the end of a recording.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class StopRecordingEvent : PubSubEvent
    {
    }
}
