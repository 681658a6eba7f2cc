using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    /// <summary>
    /// Carries no payload; it asks the preview host to stop showing the camera.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StopCameraPreviewEvent : PubSubEvent
    {
    }
}
