/*
 * Raises engine errors on the rig's gate substitute and checks the response, which depends on the
 * recording state. During a recording the error is shown once, the recording stops, and the
 * temporary file moves to the output folder under a generated name. While stopped, a camera error
 * turns camera capture off and stops nothing else.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using CamtasiaRecorder;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Properties;
using NSubstitute;
using WPFRecorderInteropTypes.EventArg;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// An error from the capture engine ends and saves a recording, or turns the camera off.
    /// </summary>
    public class EngineErrorTests
    {
        /// <summary>
        /// Fires SDKErrorRaised with one code each for the recorder, trec and webcam parts; the
        /// tests pass 0 for any part they leave out.
        /// </summary>
        private static void RaiseError(RecorderRig rig, int recorder, int trec, int webcam)
        {
            rig.Gate.SDKErrorRaised += Raise.EventWith(rig.Gate, new SDKErrorEventArgs(recorder, trec, webcam));
        }

        [Fact]
        public void AnErrorWhileRecordingIsToldAndSavesTheRecordingIgnoringErrorsRaisedMeanwhile()
        {
            var rig = new RecorderRig();
            rig.Toggle();
            var raisedMeanwhile = false;
            // StopRecording raises a second error from inside the stop, but only the first time.
            // The single ShowMessage then proves that an error arriving while stopping is ignored.
            rig.Gate.When(g => g.StopRecording()).Do(_ =>
            {
                if (!raisedMeanwhile)
                {
                    raisedMeanwhile = true;
                    RaiseError(rig, (int)RecorderSDKErrorCode.cerrInvalidState, 0, 0);
                }
            });

            RaiseError(rig, (int)RecorderSDKErrorCode.cerrVideoWriteFailed, (int)TrecSDKErrorCode.tseDiskSpaceLow, 0);

            Assert.True(raisedMeanwhile);
            rig.Dialogs.ReceivedWithAnyArgs(1).ShowMessage(default, default);
            // The message joins the recorder and trec code names with a comma, recorder first.
            rig.Dialogs.Received(1).ShowMessage(
                string.Format(Resources.IDS_Error_Recording_Stopped, "cerrVideoWriteFailed, tseDiskSpaceLow"), MessageBoxImage.Error);
            var name = TrecNameGenerator.Generate(DateTime.Now, CultureInfo.CurrentCulture);
            rig.File.Received(1).Move(rig.TempFile, Path.Combine(rig.OutputFolder, name));
            Assert.Equal(RecordingState.Stopped, rig.Vm.RecordingState);

            // Once the stop is over, a webcam error gets its own message again.
            RaiseError(rig, 0, 0, (int)WebcamSDKErrorCode.wseDeviceRemoved);
            rig.Dialogs.ReceivedWithAnyArgs(2).ShowMessage(default, default);
        }

        [Fact]
        public void AnErrorWhileStoppedTurnsTheCameraOff()
        {
            var rig = new RecorderRig();
            rig.Gate.LoadCameraDevices().Returns(new[] { "Cam" });
            rig.Config.CameraConfig.RecordCamera = true;
            rig.Vm.CameraVM.Initialize();
            Assert.True(rig.Vm.CameraVM.RecordCamera);
            // Calls made during Initialize are cleared so that the checks below count only what
            // the error causes.
            rig.Gate.ClearReceivedCalls();

            RaiseError(rig, 0, 0, (int)WebcamSDKErrorCode.wseDeviceRemoved);

            rig.Dialogs.Received(1).ShowMessage(
                string.Format(Resources.IDS_Error_Camera, WebcamSDKErrorCode.wseDeviceRemoved), MessageBoxImage.Error);
            Assert.False(rig.Vm.CameraVM.RecordCamera);
            rig.Gate.Received(1).StopWebcamEngine();
            rig.Gate.Received().SetCaptureCamera(false);
            rig.Gate.DidNotReceive().StopRecording();
        }
    }
}
