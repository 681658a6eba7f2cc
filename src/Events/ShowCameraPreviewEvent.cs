using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    /// <summary>
    /// Carries no payload; it asks the preview host to show the camera again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ShowCameraPreviewEvent : PubSubEvent
    {
    }
}
