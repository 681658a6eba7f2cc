/*
 * Starts recording asynchronously for a window view model, stops recording, and shows a countdown
 * when one is needed.
 */
using System.Threading.Tasks;
using CamtasiaRecorder.ViewModels;

namespace CamtasiaRecorder.RecordingUI
{
    public interface IRecordingWindowController
    {
        Task StartRecordingAsync(RecorderWindowViewModel vm);
        void StopRecording();
        void ShowCountDownIfRequired();
    }
}
