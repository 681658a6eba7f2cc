/*
 * Payload-free Prism event announcing that screen information has changed.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class ScreenInfoChangedEvent : PubSubEvent
    {
    }
}
