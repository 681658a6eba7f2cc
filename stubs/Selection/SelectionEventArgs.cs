// Stand-in for the region selection library: the picked region.
using System;
using System.Windows;

namespace Selection
{
    /// <summary>
    /// The region the user picked.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the result.
        /// </summary>
        public SelectionEventArgs(Rect selection, bool isFullscreen, IntPtr windowHandle)
        {
            Selection = selection;
            IsFullscreen = isFullscreen;
            WindowHandle = windowHandle;
        }

        /// <summary>
        /// The region in screen pixels.
        /// </summary>
        public Rect Selection { get; }

        /// <summary>
        /// Whether the region is the whole area the overlay covers.
        /// </summary>
        public bool IsFullscreen { get; }

        /// <summary>
        /// The picked window, or IntPtr.Zero when a region was dragged.
        /// </summary>
        public IntPtr WindowHandle { get; }
    }
}
