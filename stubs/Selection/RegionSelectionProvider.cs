// Stand-in for the region selection library: picks a region by dragging over a desktop overlay.
using System;
using System.Windows;
using Selection.UI;

namespace Selection
{
    /// <summary>
    /// Shows a dimmed overlay over the area of the ScreenBitmap; a mouse drag picks a region
    /// (reported in screen pixels) and Escape or closing the overlay cancels.
    /// </summary>
    public class RegionSelectionProvider : ISelectionProvider
    {
        private readonly ScreenFinder _screenFinder;
        private readonly ScreenBitmap _screenBitmap;
        private readonly SelectionWindowFactory _windowFactory;
        private SelectionWindow _window;

        /// <summary>
        /// Creates the provider. The window finder, the two optional parts (pass null) and the
        /// magnifier and help settings are accepted but unused: the stand-in has no window picking,
        /// magnifier or help.
        /// </summary>
        public RegionSelectionProvider(ScreenFinder screenFinder, WindowFinder windowFinder, ScreenBitmap screenBitmap,
            SelectionWindowFactory windowFactory, object magnifier, object help, SelectionWindowSettings settings)
        {
            _screenFinder = screenFinder ?? throw new ArgumentNullException(nameof(screenFinder));
            _screenBitmap = screenBitmap ?? throw new ArgumentNullException(nameof(screenBitmap));
            _windowFactory = windowFactory ?? throw new ArgumentNullException(nameof(windowFactory));
        }

        /// <summary>
        /// Raised on Escape, or when the overlay is closed before EndSelection.
        /// </summary>
        public event EventHandler SelectionCanceled;

        /// <summary>
        /// Raised when a drag ends, with the region in screen pixels.
        /// </summary>
        public event EventHandler<SelectionEventArgs> SelectionCompleted;

        /// <summary>
        /// Shows the overlay over the area of the ScreenBitmap and gives it the keyboard.
        /// </summary>
        public void StartSelection()
        {
            _window = _windowFactory.Create(_screenBitmap.Bounds);
            _window.RegionPicked += OnRegionPicked;
            _window.Canceled += OnCanceled;
            _window.Closed += OnWindowClosed;
            _window.Show();
            _window.Activate();
        }

        /// <summary>
        /// Closes the overlay without raising events.
        /// </summary>
        public void EndSelection()
        {
            if (_window == null)
            {
                return;
            }
            SelectionWindow window = _window;
            _window = null;
            window.RegionPicked -= OnRegionPicked;
            window.Canceled -= OnCanceled;
            window.Closed -= OnWindowClosed;
            window.Close();
        }

        private void OnRegionPicked(object sender, Rect region)
        {
            // The region is relative to the overlay, which sits at the bitmap's top left corner.
            Rect bounds = _screenBitmap.Bounds;
            Rect selection = Rect.Offset(region, bounds.X, bounds.Y);
            SelectionCompleted?.Invoke(this,
                new SelectionEventArgs(_screenFinder.ToScreenPixels(selection), selection == bounds, IntPtr.Zero));
        }

        private void OnCanceled(object sender, EventArgs e)
        {
            SelectionCanceled?.Invoke(this, EventArgs.Empty);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Closed by the user (Alt+F4): there is nothing left for EndSelection to close.
            _window = null;
            SelectionCanceled?.Invoke(this, EventArgs.Empty);
        }
    }
}
