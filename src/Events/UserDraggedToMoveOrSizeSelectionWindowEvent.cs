using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    /// <summary>
    /// The payload is the rectangle, in pixels, that the user dragged the selection window to.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserDraggedToMoveOrSizeSelectionWindowEvent : PubSubEvent<Rectangle>
    {
    }
}
