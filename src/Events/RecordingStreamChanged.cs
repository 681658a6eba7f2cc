/*
 * Payload-free Prism event announcing a change to the recording stream.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class RecordingStreamChanged : PubSubEvent
    {
    }
}
