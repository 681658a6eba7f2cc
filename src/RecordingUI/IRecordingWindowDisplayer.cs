/*
 * Creates, shows and closes the recorder's windows: the recording window, the recording-region
 * indicator, the countdown and the webcam preview. Also asks for delete confirmation before a
 * recording restarts, and shows a two-button message whose answer comes back as a bool.
 */
using System.Windows;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ViewModels;

namespace CamtasiaRecorder.RecordingUI
{
    public interface IRecordingWindowDisplayer
    {
        void CreateRecordingWindow(RecorderWindowViewModel vm);
        void ShowRecordingWindow(WindowState state);
        void CreateAndShowRecordingRegionIndicator(System.Drawing.Rectangle recordingRectangle);
        void CloseRecordingWindow();
        void CloseRecordingRegionIndicator();
        void CreateAndShowCountDown();
        void CloseCountDownWindow();
        DeleteConfirmChoice ConfirmDeleteOnRestartRecording();
        void ShowWebcamPreviewWindow(RecorderWindowViewModel recorderWindowViewModel);
        void CloseWebcamPreviewWindow();
        bool ShowMessageWithChoice(string message, string primaryButtonText, string secondaryButtonText);
    }
}
