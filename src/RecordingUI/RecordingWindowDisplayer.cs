/*
 * Creates, shows and closes the windows around a recording, keeping the current window of each
 * kind in a field that is cleared to null on close. Call order matters. The recording window must
 * be created before it is shown or used as owner of the webcam preview and the dialogs. The region
 * indicator must be shown before the count-down, which takes it as owner and size source.
 */
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.RecordingUI;
using CamtasiaRecorder.Properties;
using Prism.Events;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.RecordingUI
{
    public class RecordingWindowDisplayer : IRecordingWindowDisplayer
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowFactory _windowFactory;
        private RecordingWindow _recordingWindow;
        private RecordingRegionIndicator _recordingRegionIndicator;
        private WebcamPreviewWindow _webcamPreviewWindow;
        private CountDownWindow _countDownWindow;

        public RecordingWindowDisplayer(IEventAggregator eventAggregator, IWindowFactory windowFactory)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _windowFactory = windowFactory ?? throw new ArgumentNullException(nameof(windowFactory));
        }

        /// <summary>
        /// Owned by the main window and placed at that window's top-left corner; it stays hidden
        /// until ShowRecordingWindow.
        /// </summary>
        public void CreateRecordingWindow(RecorderWindowViewModel vm)
        {
            _recordingWindow = new RecordingWindow(vm, _eventAggregator)
            {
                Owner = Application.Current.MainWindow,
                Top = Application.Current.MainWindow.Top,
                Left = Application.Current.MainWindow.Left,
            };
        }

        public void ShowRecordingWindow(WindowState state)
        {
            _recordingWindow.WindowState = state;
            _recordingWindow.Show();
        }

        public void CreateAndShowRecordingRegionIndicator(Rectangle recordingRectangle)
        {
            _recordingRegionIndicator = _windowFactory.Create<RecordingRegionIndicator>();
            // Assigned before Show because the indicator reads the rectangle while its handle is
            // being created.
            _recordingRegionIndicator.RecordingRectangle = recordingRectangle;
            _recordingRegionIndicator.Show();
        }

        public void CloseRecordingWindow()
        {
            _recordingWindow?.RequestClose();
            // Cleared even when no window existed, so repeated close calls do nothing more.
            _recordingWindow = null;
        }

        public void CloseRecordingRegionIndicator()
        {
            _recordingRegionIndicator?.Close();
            _recordingRegionIndicator = null;
        }

        public DeleteConfirmChoice ConfirmDeleteOnRestartRecording()
        {
            // Only a true result, the primary Delete button, gives Delete; any false result gives
            // DoNotDelete.
            if (!ShowMessageWithChoice(Resources.IDS_RestartRecordingDeleteConfirmation,
                Resources.IDS_Button_Delete, Resources.IDS_Button_Cancel))
            {
                return DeleteConfirmChoice.DoNotDelete;
            }
            return DeleteConfirmChoice.Delete;
        }

        public void ShowWebcamPreviewWindow(RecorderWindowViewModel recorderWindowViewModel)
        {
            _webcamPreviewWindow = new WebcamPreviewWindow(recorderWindowViewModel, _recordingWindow);
            _webcamPreviewWindow.Show();

            // Read after Show, since WindowInteropHelper gives a zero handle before the window's
            // native source exists.
            IntPtr webcamPreviewWindowHandle = new WindowInteropHelper(_webcamPreviewWindow).Handle;

            _eventAggregator.GetEvent<MaskableWindowIsShownEvent>().Publish(webcamPreviewWindowHandle);
        }

        public void CloseWebcamPreviewWindow()
        {
            _webcamPreviewWindow?.Close();
            _webcamPreviewWindow = null;
        }

        public void CreateAndShowCountDown()
        {
            // Throws ArgumentNullException when no region indicator is current, because the
            // count-down window requires one.
            _countDownWindow = new CountDownWindow(_eventAggregator, _recordingRegionIndicator);
            _countDownWindow.Show();
        }

        public void CloseCountDownWindow()
        {
            if (_countDownWindow != null)
            {
                WindowExtensions.SetIsAnimationEnabled(_countDownWindow, false);
                _countDownWindow.Close();
            }
            _countDownWindow = null;
        }

        public bool ShowMessageWithChoice(string message,
            string primaryButtonText, string secondaryButtonText)
        {
            // The window close button is hidden, leaving the two given buttons as the choices;
            // ConfirmDeleteOnRestartRecording treats true as the primary one.
            var dialogContent = new MessageContent(message, MessageBoxImage.Question,
                primaryButtonText, secondaryButtonText)
            {
                ViewModel =
                {
                    ShowWindowCloseButton = false
                }
            };

            // Modal and centred over the recording window, with other windows left open; before
            // the recording window is created, the owner passed is null.
            return ReusableDialog.ShowModal(dialogContent, _recordingWindow,
                closeOtherWindows: false, WindowStartupLocation.CenterOwner);
        }
    }
}
