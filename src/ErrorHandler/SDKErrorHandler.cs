using System;
using System.Collections.Generic;
using System.Windows;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Properties;
using WPFRecorderInteropTypes.EventArg;

namespace CamtasiaRecorder.ErrorHandler
{
    /// <summary>
    /// Tells the user which capture engine or camera error stopped the recording or the camera,
    /// naming it by the engine's error codes.
    /// </summary>
    public class SDKErrorHandler
    {
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;

        public SDKErrorHandler(IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            _recorderDialogDisplayer = recorderDialogDisplayer
                ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        /// <summary>
        /// Names every code of the event that is not the engine's none value.
        /// </summary>
        public void HandleSDKErrorInRecording(SDKErrorEventArgs e)
        {
            var errors = new List<string>();
            if (e.RecorderErrorCode != (int)RecorderSDKErrorCode.cerrNone)
            {
                errors.Add(((RecorderSDKErrorCode)e.RecorderErrorCode).ToString());
            }
            if (e.TrecErrorCode != (int)TrecSDKErrorCode.tseNone)
            {
                errors.Add(((TrecSDKErrorCode)e.TrecErrorCode).ToString());
            }
            if (e.WebcamErrorCode != (int)WebcamSDKErrorCode.wseNone)
            {
                errors.Add(((WebcamSDKErrorCode)e.WebcamErrorCode).ToString());
            }

            _recorderDialogDisplayer.ShowMessage(
                string.Format(Resources.IDS_Error_Recording_Stopped, string.Join(", ", errors)),
                MessageBoxImage.Error);
        }

        /// <summary>
        /// Nothing is shown for weNone, so callers may pass every result of a device change.
        /// </summary>
        public void HandleWebcamError(WebcamError webcamError)
        {
            if (webcamError == WebcamError.weNone)
            {
                return;
            }

            _recorderDialogDisplayer.ShowMessage(string.Format(Resources.IDS_Error_Camera, webcamError),
                                                 MessageBoxImage.Error);
        }

        public void HandleWebcamSDKErrorInPreview(SDKErrorEventArgs e)
        {
            _recorderDialogDisplayer.ShowMessage(
                string.Format(Resources.IDS_Error_Camera, (WebcamSDKErrorCode)e.WebcamErrorCode),
                MessageBoxImage.Error);
        }
    }
}
