/*
 * Forwards camera preview show and stop requests for a native window handle to the recorder gate.
 * A zero handle means the host window doesn't exist yet, so every method does nothing for it.
 */
using System;
using WPFRecorderInteropTypes;

namespace CamtasiaRecorder.Camera
{
    public class CameraPreviewController
    {
        private readonly IRecorderGate _recorderGate;

        public CameraPreviewController(IRecorderGate recorderGate)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        public void UpdateCameraPreview(bool isVisible, IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                // Visible shows the preview in that window; hidden stops it, so a hidden host
                // never keeps a live preview.
                if (isVisible)
                {
                    _recorderGate.ShowCameraPreview(previewHWND);
                }
                else
                {
                    _recorderGate.StopCameraPreview(previewHWND);
                }
            }
        }

        public void StopCameraPreview(IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                _recorderGate.StopCameraPreview(previewHWND);
            }
        }

        public void ShowCameraPreview(IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                _recorderGate.ShowCameraPreview(previewHWND);
            }
        }
    }
}
