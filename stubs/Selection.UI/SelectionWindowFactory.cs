// Stand-in for the region selection library: creates the selection overlay.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Selection.UI
{
    /// <summary>
    /// Creates the selection overlay: a dimmed, borderless, topmost window.
    /// </summary>
    public class SelectionWindowFactory
    {
        /// <summary>
        /// Creates the overlay over the bounds, given in device-independent units.
        /// </summary>
        internal SelectionWindow Create(Rect bounds)
        {
            return new SelectionWindow
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Background = new SolidColorBrush(Color.FromArgb(0x60, 0, 0, 0)),
                Topmost = true,
                ShowInTaskbar = false,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = bounds.Left,
                Top = bounds.Top,
                Width = bounds.Width,
                Height = bounds.Height,
                Cursor = Cursors.Cross
            };
        }
    }
}
