/*
 * Payload-free Prism event marking the start of a recording.
 */
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    public class StartRecordingEvent : PubSubEvent
    {
    }
}
