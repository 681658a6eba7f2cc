/*
 * Decides that a window should be restored only when it is minimized and no recording is in
 * progress.
 */
using System.Windows;
using CamtasiaRecorder;

namespace CamtasiaRecorder
{
    public class RecorderWindowLogic
    {
        public bool ShouldRestoreWindow(WindowState windowState, bool inRecording)
        {
            return windowState == WindowState.Minimized && !inRecording;
        }
    }
}
