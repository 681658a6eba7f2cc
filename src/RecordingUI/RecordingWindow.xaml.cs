/*
 * Code-behind for the recording window. It binds to RecorderWindowViewModel, lets the view model
 * veto closing, and restores the window from minimized when the recorder is shown again from the
 * command line. A flag set while the view model handles a close makes nested close requests be
 * skipped or cancelled.
 */
using CamtasiaRecorder.Events;
using Prism.Events;
using System.ComponentModel;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    public partial class RecordingWindow : Window
    {
        private bool _isInClosing;

        public RecordingWindow(RecorderWindowViewModel vm, IEventAggregator eventAggregator)
        {
            DataContext = vm;
            InitializeComponent();
            Closing += RecordingWindow_Closing;

            // Delivered on the UI thread, so the handler can change WindowState directly.
            eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>()
                .Subscribe(OnShowRecorderFromCommandLine, ThreadOption.UIThread);
        }

        public void RequestClose()
        {
            // Skips Close while the closing handler runs, so a close requested from inside
            // HandleRecordingWindowClosing does not re-enter it.
            if (false == _isInClosing)
            {
                Close();
            }
        }


        private void RecordingWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_isInClosing)
            {
                // A nested Closing raised during handling is cancelled, leaving the outer decision
                // in charge.
                e.Cancel = true;
            }
            else
            {
                _isInClosing = true;
                // DataContext must still be a RecorderWindowViewModel, since the as-cast result is
                // dereferenced. A true result allows the close, and the flag is cleared once the
                // view model returns.
                e.Cancel = false == (DataContext as RecorderWindowViewModel).HandleRecordingWindowClosing();
                _isInClosing = false;
            }
        }

        private void OnShowRecorderFromCommandLine()
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
        }
    }
}
