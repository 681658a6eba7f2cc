// Replacement for the shared Win32 helper library: Win32 window message ids.
namespace ObsaDex.Win32
{
    /// <summary>
    /// Win32 window message ids.
    /// </summary>
    public enum WindowMessage
    {
        /// <summary>
        /// Asks which part of the window is at a screen point.
        /// </summary>
        WM_NCHITTEST = 0x0084,

        /// <summary>
        /// The user is sizing the window; lParam points to the proposed RECT.
        /// </summary>
        WM_SIZING = 0x0214,

        /// <summary>
        /// The user is moving the window; lParam points to the proposed RECT.
        /// </summary>
        WM_MOVING = 0x0216
    }
}
