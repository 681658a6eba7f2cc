/*
 * Prism event whose payload is a window handle passed as an IntPtr.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class MaskableWindowIsShownEvent : PubSubEvent<IntPtr>
    {
    }
}
