/*
 * Covers the recording region indicator window that owns it by copying that window's position and
 * size. Once loaded, it starts the count in the view model found in its DataContext, and hides the
 * shortcut hint when the hint's viewbox comes out narrower than 120 units.
 */
using Prism.Events;
using System;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for CountDownWindow.xaml
    /// </summary>
    public partial class CountDownWindow : Window
    {
        public CountDownWindow(IEventAggregator eventAggregator, 
            RecordingRegionIndicator recordingRegionIndicatorWindow)
        {
            // The indicator is read for owner, position and size below, so a null one fails here
            // with the argument named.
            if (recordingRegionIndicatorWindow == null)
            {
                throw new ArgumentNullException(nameof(recordingRegionIndicatorWindow));
            }
            Owner = recordingRegionIndicatorWindow;
            InitializeComponent();
            Top = recordingRegionIndicatorWindow.Top;
            Left = recordingRegionIndicatorWindow.Left;
            Width = recordingRegionIndicatorWindow.Width;
            Height = recordingRegionIndicatorWindow.Height;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShortcutHintViewbox.ActualWidth < 120)
            {
                // Hidden, unlike Collapsed, keeps the hint's layout space.
                ShortcutHintViewbox.Visibility = Visibility.Hidden;
            }
            // The count starts once the window is on screen; nothing else starts it.
            (DataContext as CountDownWindowViewModel)?.StartCountDownCommand.Execute(null);
        }
    }
}
