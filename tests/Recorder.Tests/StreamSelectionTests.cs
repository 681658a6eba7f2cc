/*
 * Tests that drive the stream view models' commands after Initialize and check the view model
 * state, the config, the gate calls and the dialogs shown. Toggle runs each stream's toggle
 * command once in a fixed order, so two calls turn every stream on and then off again. Some tests
 * change the gate's answers after Initialize, so that a stream is refused or a device change fails
 * at the moment of the command.
 */
using System.Windows;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Properties;
using NSubstitute;
using WPFRecorderInteropTypes.EventArg;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// Turning the streams on and off and choosing their devices, with the gate's answers; the
    /// config follows.
    /// </summary>
    public class StreamSelectionTests
    {
        [Fact]
        public void EachToggleTurnsItsStreamOnThenOffAndTheConfigFollows()
        {
            // Without Load the config starts with every stream off, as the first Toggle turning
            // all four on shows.
            var rig = new StreamRig().Initialize();
            var changes = 0;
            // Counts RecordingStreamChanged publications from any of the four view models.
            rig.Events.GetEvent<RecordingStreamChanged>().Subscribe(() => changes++);

            Toggle(rig);

            Assert.True(rig.Microphone.RecordMicrophoneAudio && rig.SystemAudio.RecordSystemAudio && rig.Camera.RecordCamera && rig.Screen.RecordScreen);
            Assert.True(rig.Config.MicrophoneConfig.RecordMicrophone && rig.Config.RecordSystemAudio
                && rig.Config.CameraConfig.RecordCamera && rig.Config.ScreenConfig.RecordScreen);
            rig.Gate.Received().SetCaptureMicrophone(true);
            rig.Gate.Received().SetCaptureSystemAudio(true);
            // Turning the camera on selects the first camera, "Cam A", at the gate.
            rig.Gate.Received().ChangeCameraDeviceTo("Cam A");
            rig.Gate.Received().SetCaptureCamera(true);
            rig.Gate.Received().SetCaptureScreen(true);
            // Turning the screen on also shows the region selection window.
            Assert.True(rig.Screen.SelectionWindowIsVisible);
            // At least one change event per stream; the exact count is not fixed.
            Assert.True(changes >= 4);
            // Clears the record so the second half sees only the calls made while turning off.
            rig.Gate.ClearReceivedCalls();

            Toggle(rig);

            Assert.False(rig.Microphone.RecordMicrophoneAudio || rig.SystemAudio.RecordSystemAudio || rig.Camera.RecordCamera || rig.Screen.RecordScreen);
            Assert.False(rig.Config.MicrophoneConfig.RecordMicrophone || rig.Config.RecordSystemAudio
                || rig.Config.CameraConfig.RecordCamera || rig.Config.ScreenConfig.RecordScreen);
            rig.Gate.Received().SetCaptureMicrophone(false);
            rig.Gate.Received().SetCaptureSystemAudio(false);
            // Turning the camera off also stops the webcam engine.
            rig.Gate.Received().StopWebcamEngine();
            rig.Gate.Received().SetCaptureCamera(false);
            rig.Gate.Received().SetCaptureScreen(false);
            Assert.False(rig.Screen.SelectionWindowIsVisible);
        }

        [Fact]
        public void AStreamTheGateRefusesGivesTheMessageAndStaysOff()
        {
            var rig = new StreamRig().Initialize();
            // Set after Initialize, so the refusals happen at toggle time rather than at start-up.
            rig.Gate.HasAudioPlaybackDevice().Returns(false);
            rig.Gate.CanAccessMicrophone().Returns(false);
            // The substitute otherwise returns 0, under which camera changes succeed; 4 makes this
            // one fail.
            rig.Gate.ChangeCameraDeviceTo("Cam A").Returns(4);

            Toggle(rig);

            // A refused stream never reaches the config as on.
            Assert.False(rig.Config.RecordSystemAudio || rig.Config.MicrophoneConfig.RecordMicrophone || rig.Config.CameraConfig.RecordCamera);
            // Each refusal shows exactly one error message; the next two are matched by a fragment
            // of their text.
            rig.Dialogs.Received(1).ShowMessage(Resources.IDS_Error_SystemAudioCannotBeRecorded, MessageBoxImage.Error);
            rig.Dialogs.Received(1).ShowMessage(Arg.Is<string>(m => m.Contains("microphone")), MessageBoxImage.Error);
            rig.Dialogs.Received(1).ShowMessage(Arg.Is<string>(m => m.Contains("weCanNotAccessWebcam")), MessageBoxImage.Error);
            rig.Gate.DidNotReceive().SetCaptureSystemAudio(true);
            rig.Gate.DidNotReceive().SetCaptureMicrophone(true);
            rig.Gate.DidNotReceive().SetCaptureCamera(true);
            // A failed camera is never previewed.
            rig.Gate.DidNotReceive().ShowCameraPreview(default);
        }

        [Fact]
        public void ChoosingADeviceTurnsItsStreamOnOrSwitchesToIt()
        {
            var rig = new StreamRig().Initialize();
            // Index 1 holds "Mic B" and "Cam B"; index 0 holds the defaults "Mic A" and "Cam A".
            var micB = rig.Microphone.AudioDevices[1];
            var camB = rig.Camera.CameraDevices[1];

            // Choosing a device while its stream is off turns the stream on.
            rig.Microphone.SelectAudioDeviceCommand.Execute(micB);
            rig.Camera.SelectCameraDeviceCommand.Execute(camB);

            Assert.True(rig.Microphone.RecordMicrophoneAudio && micB.IsSelected && !rig.Microphone.AudioDevices[0].IsSelected);
            Assert.True(rig.Camera.RecordCamera && camB.IsSelected && !rig.Camera.CameraDevices[0].IsSelected);
            Assert.Equal(("Mic B", "Cam B"), (rig.Config.MicrophoneConfig.SelectedMicrophoneName, rig.Config.CameraConfig.SelectedCameraName));
            // The microphone is switched by id, the camera by name.
            rig.Gate.Received().ChangeAudioDeviceTo("b");
            rig.Gate.Received().ChangeCameraDeviceTo("Cam B");
            rig.Gate.Received().SetCaptureCamera(true);

            // From here the switch back to "Cam A" fails with 3.
            rig.Gate.ChangeCameraDeviceTo("Cam A").Returns(3);
            rig.Microphone.SelectAudioDeviceCommand.Execute(rig.Microphone.AudioDevices[0]);
            rig.Camera.SelectCameraDeviceCommand.Execute(rig.Camera.CameraDevices[0]);

            rig.Gate.Received().ChangeAudioDeviceTo("a");
            Assert.Equal("Mic A", rig.Config.MicrophoneConfig.SelectedMicrophoneName);
            // A device switch leaves the microphone on.
            Assert.True(rig.Microphone.RecordMicrophoneAudio);
            // A failed camera switch turns the camera off in both the view model and the config,
            // and shows one message.
            Assert.False(rig.Camera.RecordCamera);
            Assert.False(rig.Config.CameraConfig.RecordCamera);
            rig.Dialogs.Received(1).ShowMessage(Arg.Is<string>(m => m.Contains("weCanNotChangeDevice")), MessageBoxImage.Error);

            // Null selects no microphone: the gate gets the value below and no device stays
            // selected.
            rig.Microphone.SelectAudioDeviceCommand.Execute(null);

            rig.Gate.Received().ChangeAudioDeviceTo("NO_MIC:-1");
            Assert.False(rig.Microphone.AudioDevices[0].IsSelected);
        }

        [Fact]
        public void TheMicrophoneLevelComesFromTheGateAndGoesBackOnlyWhenChanged()
        {
            var rig = new StreamRig().Initialize();
            // Set after Initialize; the asserts show the levels are read when the microphone is
            // turned on.
            rig.Gate.MaxVolumeLevel().Returns(100);
            rig.Gate.CurrentVolumeLevel().Returns(40);

            rig.Microphone.ToggleRecordMicrophoneCommand.Execute(null);
            // Volume comes only from the gate's MicrophoneVolumeUpdated event, here 7.
            rig.Gate.MicrophoneVolumeUpdated += Raise.EventWith(new VolumeUpdatedArgs(7));

            Assert.Equal((100, 40, 7), (rig.Microphone.MaxVolumeLevel, rig.Microphone.CurrentVolumeLevel, rig.Microphone.Volume));
            rig.Microphone.CurrentVolumeLevel = 70;
            // Setting the same level again sends nothing, so the gate sees 70 once.
            rig.Microphone.CurrentVolumeLevel = 70;
            rig.Gate.Received(1).SetCurrentVolumeLevel(70);
        }

        /// <summary>
        /// Runs every toggle once, in the rig's initialize order.
        /// </summary>
        private static void Toggle(StreamRig rig)
        {
            rig.Microphone.ToggleRecordMicrophoneCommand.Execute(null);
            rig.SystemAudio.ToggleRecordSystemAudioCommand.Execute(null);
            rig.Camera.ToggleRecordCameraCommand.Execute(null);
            rig.Screen.ToggleRecordScreenCommand.Execute(null);
        }
    }
}
