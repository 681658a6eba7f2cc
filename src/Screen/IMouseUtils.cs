/*
 * Reads and sets the mouse cursor position as a WPF Point.
 */
using System.Windows;

namespace CamtasiaRecorder.Screen
{
    public interface IMouseUtils
    {
        Point GetMousePosition();
        void SetMousePosition(Point pt);
    }
}
