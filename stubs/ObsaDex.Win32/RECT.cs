// Replacement for the shared Win32 helper library: the Win32 RECT structure.
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
    /// <summary>
    /// A rectangle by its edges, laid out as Win32's RECT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// The left edge.
        /// </summary>
        public int Left;

        /// <summary>
        /// The top edge.
        /// </summary>
        public int Top;

        /// <summary>
        /// The right edge, outside the rectangle.
        /// </summary>
        public int Right;

        /// <summary>
        /// The bottom edge, outside the rectangle.
        /// </summary>
        public int Bottom;

        /// <summary>
        /// Right minus Left.
        /// </summary>
        public int Width => Right - Left;

        /// <summary>
        /// Bottom minus Top.
        /// </summary>
        public int Height => Bottom - Top;

        /// <summary>
        /// The same rectangle as a System.Drawing.Rectangle.
        /// </summary>
        public Rectangle ToRectangle()
        {
            return Rectangle.FromLTRB(Left, Top, Right, Bottom);
        }
    }
}
