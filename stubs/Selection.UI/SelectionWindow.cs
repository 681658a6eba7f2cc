// Stand-in for the region selection library: the overlay on which a region is dragged.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selection.UI
{
    /// <summary>
    /// Draws the rectangle the user drags and reports it; Escape reports a cancel.
    /// </summary>
    internal class SelectionWindow : Window
    {
        private readonly Rectangle _frame = new Rectangle
        {
            Stroke = Brushes.Red,
            StrokeThickness = 1,
            Fill = new SolidColorBrush(Color.FromArgb(0x40, 0xFF, 0xFF, 0xFF)),
            Visibility = Visibility.Hidden
        };

        private Point _start;
        private bool _isDragging;

        /// <summary>
        /// Creates the overlay with an empty drawing surface.
        /// </summary>
        public SelectionWindow()
        {
            var canvas = new Canvas();
            canvas.Children.Add(_frame);
            Content = canvas;
        }

        /// <summary>
        /// Raised when a drag ends, with the region relative to this window in device-independent units.
        /// </summary>
        public event EventHandler<Rect> RegionPicked;

        /// <summary>
        /// Raised when Escape is pressed.
        /// </summary>
        public event EventHandler Canceled;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _start = e.GetPosition(this);
            _isDragging = true;
            CaptureMouse();
            ShowFrame(_start);
            _frame.Visibility = Visibility.Visible;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_isDragging)
            {
                ShowFrame(e.GetPosition(this));
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (!_isDragging)
            {
                return;
            }
            _isDragging = false;
            ReleaseMouseCapture();
            var region = new Rect(_start, e.GetPosition(this));
            if (region.Width < 1 || region.Height < 1)
            {
                // A click without a drag picks nothing; the user can drag again.
                _frame.Visibility = Visibility.Hidden;
                return;
            }
            RegionPicked?.Invoke(this, region);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Canceled?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ShowFrame(Point end)
        {
            var region = new Rect(_start, end);
            Canvas.SetLeft(_frame, region.X);
            Canvas.SetTop(_frame, region.Y);
            _frame.Width = region.Width;
            _frame.Height = region.Height;
        }
    }
}
