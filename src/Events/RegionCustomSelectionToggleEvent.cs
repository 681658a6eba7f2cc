/*
 * Prism event with a bool payload that toggles custom region selection.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class RegionCustomSelectionToggleEvent : PubSubEvent<bool>
    {
    }
}
