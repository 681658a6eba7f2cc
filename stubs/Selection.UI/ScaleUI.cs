// Stand-in for the region selection library: the display scale of the selection.
using System.Windows;
using System.Windows.Media;

namespace Selection.UI
{
    /// <summary>
    /// Records how device-independent units map to screen pixels.
    /// </summary>
    public static class ScaleUI
    {
        /// <summary>
        /// The mapping from device-independent units to pixels; identity until initialized.
        /// </summary>
        internal static Matrix TransformToDevice { get; private set; } = Matrix.Identity;

        /// <summary>
        /// Reads the mapping of the application's main window; identity when it has no window yet.
        /// The process is system-DPI aware, so every window of it shares this mapping.
        /// </summary>
        public static void InitializeToCurrentDPI()
        {
            Window mainWindow = Application.Current?.MainWindow;
            PresentationSource source = mainWindow == null ? null : PresentationSource.FromVisual(mainWindow);
            TransformToDevice = source?.CompositionTarget?.TransformToDevice ?? Matrix.Identity;
        }
    }
}
