// Replacement for the shared Win32 helper library: the mouse cursor position.
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Reads and sets the mouse cursor position in screen pixels.
    /// </summary>
    public static class MouseUtils
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT point);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetCursorPos(int x, int y);

        /// <summary>
        /// The cursor position in screen pixels.
        /// </summary>
        public static Point GetMousePosition()
        {
            GetCursorPos(out POINT point);
            return new Point(point.X, point.Y);
        }

        /// <summary>
        /// Moves the cursor to the position, in screen pixels.
        /// </summary>
        public static void SetMousePosition(Point point)
        {
            SetCursorPos((int)Math.Round(point.X), (int)Math.Round(point.Y));
        }
    }
}
