/*
 * Shows a live, scaled-down snapshot of the screen area given by CaptureRectInPixel. A
 * DispatcherTimer exists only while the control is visible, and it ticks once per second. Each
 * tick reads the rectangle and the control's pixel size on the UI thread, captures and scales the
 * image on a pool thread, and assigns the frozen result to ScreenPreviewImage.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Size = System.Drawing.Size;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Interaction logic for ScreenPreviewControl.xaml
    /// </summary>
    public partial class ScreenPreviewControl : UserControl
    {
        public static readonly DependencyProperty CaptureRectInPixelProperty =
            DependencyProperty.Register(nameof(CaptureRectInPixel), typeof(Rectangle), typeof(ScreenPreviewControl));

        public Rectangle CaptureRectInPixel
        {
            get => (Rectangle)GetValue(CaptureRectInPixelProperty);
            set => SetValue(CaptureRectInPixelProperty, value);
        }

        /// <summary>
        /// Null while hidden; StartPreviewTimer and KillPreviewTimer use null to tell whether a
        /// timer is running.
        /// </summary>
        private DispatcherTimer _previewTimer;

        public ScreenPreviewControl()
        {
            IsVisibleChanged += OnIsVisibleChanged;

            InitializeComponent();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                StartPreviewTimer();
            else
                KillPreviewTimer();
        }

        private void StartPreviewTimer()
        {
            // The null check keeps repeated visibility changes from starting a second timer.
            if (_previewTimer == null)
            {
                _previewTimer = new DispatcherTimer();
                _previewTimer.Interval = TimeSpan.FromMilliseconds(1000);
                _previewTimer.Tick += UpdatePreview;
                _previewTimer.Start();
            }
        }
        private void KillPreviewTimer()
        {
            if (_previewTimer != null)
            {
                _previewTimer.Tick -= UpdatePreview;
                _previewTimer.Stop();
                _previewTimer = null;
            }
        }
        private async void UpdatePreview(object sender, EventArgs e)
        {
            // Dependency property and layout values are read here on the UI thread, because they
            // cannot be read from the Task.Run thread.
            var captureRect = CaptureRectInPixel;

            // An empty rectangle is skipped, which also keeps ScaleToFit from dividing by zero.
            if (ScreenPreviewImage == null || !IsLoaded || captureRect.Width == 0 || captureRect.Height == 0)
                return;

            var controlSize = ScreenPreviewControlSizeInPixels();

            var wpfBitmap = await Task.Run(() => CaptureScreen(captureRect, controlSize));
            if (wpfBitmap != null)
                ScreenPreviewImage.Source = wpfBitmap;
        }

        private System.Windows.Media.Imaging.BitmapSource CaptureScreen(Rectangle captureRectangle, Size controlSize)
        {
            try
            {
                using (var capturedBitmap = new Bitmap(captureRectangle.Width, captureRectangle.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(capturedBitmap))
                        graphics.CopyFromScreen(captureRectangle.Left, captureRectangle.Top, 0, 0, capturedBitmap.Size, CopyPixelOperation.SourceCopy);

                    var size = ScaleToFit(capturedBitmap.Size, controlSize);
                    using (var bmp = new Bitmap(capturedBitmap, size))
                    {
                        var bitmapSource = WPFSharedFiles.ImageConversionHelper.GdiPlusBitmapToWpfBitmap(bmp);
                        // Freezing lets the UI thread use a bitmap that was built on the pool
                        // thread.
                        bitmapSource.Freeze();
                        return bitmapSource;
                    }
                }
            }
            catch
            {
                // Any exception during capture or conversion becomes null, so it never escapes the
                // async void tick handler.
                return null;

            }
        }
        /// <summary>
        /// Converts the layout size from device-independent units to device pixels; at 150%
        /// scaling, a 200x100 control gives 300x150.
        /// </summary>
        private Size ScreenPreviewControlSizeInPixels()
        {
            var dpi = VisualTreeHelper.GetDpi(this);
            var width = (int)(ActualWidth * dpi.DpiScaleX);
            var height = (int)(ActualHeight * dpi.DpiScaleY);

            return new Size(width, height);
        }
        /// <summary>
        /// Returns origSize if it already fits. Otherwise it fits to the limiting side, keeps the
        /// aspect ratio and truncates the other side. Example: for 1920x1080 into 480x300, 1920*300
        /// = 576000 exceeds 1080*480 = 518400, so width limits and the result is 480 by
        /// 1080*480/1920 = 270.
        /// </summary>
        private Size ScaleToFit(Size origSize, Size maxSize)
        {
            double heightByWidth = origSize.Height * maxSize.Width / origSize.Width;
            double widthByHeight = origSize.Width * maxSize.Height / origSize.Height;

            if (origSize.Width <= maxSize.Width && origSize.Height <= maxSize.Height)
                return origSize;
            else if (origSize.Width * maxSize.Height <= origSize.Height * maxSize.Width)
                return new Size((int)widthByHeight, maxSize.Height);
            else
                return new Size(maxSize.Width, (int)heightByWidth);
        }
    }
}
