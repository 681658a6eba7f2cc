using System.Windows;
using ObsaDex.Win32;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Implementation of IMouseUtils that wraps calls to ObsaDex.Win32.MouseUtils.
    /// </summary>
    public class MouseUtils : IMouseUtils
    {
        /// <summary>
        /// Returns the current mouse position.
        /// </summary>
        public Point GetMousePosition()
        {
            // Thin pass-through so callers can depend on IMouseUtils instead of the static Win32
            // helper.
            return ObsaDex.Win32.MouseUtils.GetMousePosition();
        }

        /// <summary>
        /// Sets the mouse position.
        /// </summary>
        public void SetMousePosition(Point pt)
        {
            ObsaDex.Win32.MouseUtils.SetMousePosition(pt);
        }
    }
}
