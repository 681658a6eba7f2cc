using System.Windows;
using TechSmith.Win32;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Implementation of IMouseUtils that wraps calls to TechSmith.Win32.MouseUtils.
    /// </summary>
    public class MouseUtils : IMouseUtils
    {
        /// <summary>
        /// Returns the current mouse position.
        /// </summary>
        public System.Windows.Point GetMousePosition()
        {
            // Thin pass-through so callers can depend on IMouseUtils instead of the static Win32
            // helper.
            return TechSmith.Win32.MouseUtils.GetMousePosition();
        }

        /// <summary>
        /// Sets the mouse position.
        /// </summary>
        public void SetMousePosition(System.Windows.Point pt)
        {
            TechSmith.Win32.MouseUtils.SetMousePosition(pt);
        }
    }
}
