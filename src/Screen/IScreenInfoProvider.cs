/*
 * Reports the virtual screen bounds and the rectangle of each display.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CamtasiaRecorder.Screen
{
    public interface IScreenInfoProvider
    {
        Rectangle VirtualScreen { get; }
        List<Rectangle> AllScreens { get; }
    }
}
