// Stand-in for the region selection library: places a selection on the screen in pixels.
using System.Windows;
using Selection.UI;

namespace Selection
{
    /// <summary>
    /// Turns a selection in device-independent units into screen pixels.
    /// </summary>
    public class ScreenFinder
    {
        /// <summary>
        /// The selection in screen pixels, using the scale ScaleUI recorded.
        /// </summary>
        internal Rect ToScreenPixels(Rect selection)
        {
            return Rect.Transform(selection, ScaleUI.TransformToDevice);
        }
    }
}
