/*
 * Prism event whose Rectangle payload gives a selection window's bounds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class MoveSelectionWindowEvent : PubSubEvent<Rectangle>
    {
    }
}
