/*
 * Payload-free Prism event for showing the recorder from the command line.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class ShowRecorderFromCommandLineEvent : PubSubEvent
    {
    }
}
