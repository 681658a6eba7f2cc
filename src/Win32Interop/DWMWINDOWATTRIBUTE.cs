/*
 * Names Desktop Window Manager window attributes as uint values for DwmSetWindowAttribute.
 */
namespace CamtasiaRecorder.Win32Interop
{
    enum DWMWINDOWATTRIBUTE : uint
    {
        /// <summary>
        /// Numbering starts at 1 and rises by one per member, so Cloak is 13; the values must match
        /// the Windows constants.
        /// </summary>
        NCRenderingEnabled = 1,
        NCRenderingPolicy,
        TransitionsForceDisabled,
        AllowNCPaint,
        CaptionButtonBounds,
        NonClientRtlLayout,
        ForceIconicRepresentation,
        Flip3DPolicy,
        ExtendedFrameBounds,
        HasIconicBitmap,
        DisallowPeek,
        ExcludedFromPeek,
        Cloak,
        Cloaked,
        FreezeRepresentation
    }
}
