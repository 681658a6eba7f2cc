// Stand-in for the region selection library: the desktop area the overlay covers.
using System.Windows;

namespace Selection
{
    /// <summary>
    /// The desktop area that the selection overlay covers. The stand-in copies no pixels; it
    /// records the bounds of the virtual screen (all monitors).
    /// </summary>
    public class ScreenBitmap
    {
        /// <summary>
        /// The virtual screen in device-independent units, as of the last RefreshBitmap.
        /// </summary>
        internal Rect Bounds { get; private set; }

        /// <summary>
        /// Records the current bounds of the virtual screen.
        /// </summary>
        public void RefreshBitmap()
        {
            Bounds = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
        }
    }
}
