/*
 * Frames a screen rectangle given in pixels. Once the handle exists, it moves the window onto the
 * rectangle, reads the DPI there, and grows the window by the border thickness scaled to that DPI,
 * so the border lies outside the rectangle.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using ObsaDex.Win32;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for RecordingRegionIndicator.xaml
    /// </summary>
    public partial class RecordingRegionIndicator : Window
    {
        private const double _borderThickness = 3.0;
        /// <summary>
        /// Must be set before Show, since SourceInitialized reads it while the handle is created.
        /// </summary>
        public System.Drawing.Rectangle RecordingRectangle { get; set; }
        public RecordingRegionIndicator()
        {
            InitializeComponent();
            RecordingRegionBorder.BorderThickness = new Thickness(_borderThickness);
        }
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            User32.MoveWindow(windowHandle, RecordingRectangle.Left,
                RecordingRectangle.Top, RecordingRectangle.Width, RecordingRectangle.Height, true);

            DpiScale dpi = VisualTreeHelper.GetDpi(this);
            System.Drawing.Rectangle recordingRegionBorderArea =
                RecordingRegionIndicatorSizer.InflateAroundRectangle(RecordingRectangle, dpi, _borderThickness);

            // Example: a thickness of 3 at DpiScaleX 1.5 rounds 4.5 to 4, so the window starts 4
            // pixels up and left and is 8 pixels wider and taller.
            User32.MoveWindow(windowHandle, recordingRegionBorderArea.Left,
                recordingRegionBorderArea.Top, recordingRegionBorderArea.Width, recordingRegionBorderArea.Height, true);
        }
    }
}
