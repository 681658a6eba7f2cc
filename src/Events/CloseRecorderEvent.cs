/*
 * Payload-free Prism event; EditorLauncher publishes it to close the recorder.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class CloseRecorderEvent : PubSubEvent
    {
    }
}
