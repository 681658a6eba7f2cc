// Stand-in for the native capture engine: the calls the recorder makes to it.
using System;
using System.Collections.Generic;
using System.Drawing;
using WPFRecorderInteropTypes.DataTypes;
using WPFRecorderInteropTypes.EventArg;

namespace WPFRecorderInteropTypes
{
    /// <summary>
    /// The capture engine: screen, camera, microphone and system audio, recorded into one file.
    /// Initialize must be called before anything else.
    /// </summary>
    public interface IRecorderGate
    {
        /// <summary>Raised when the engine hits an error.</summary>
        event EventHandler<SDKErrorEventArgs> SDKErrorRaised;
        /// <summary>Microphone level, raised while the peak engine runs.</summary>
        event EventHandler<VolumeUpdatedArgs> MicrophoneVolumeUpdated;
        /// <summary>System audio level, raised while the peak engine runs.</summary>
        event EventHandler<VolumeUpdatedArgs> SystemVolumeUpdated;

        /// <summary>Connects the engine to the application's module handle.</summary>
        void Initialize(IntPtr instanceHandle);

        /// <summary>Starts recording; with a countdown it waits for ResumeRecording.</summary>
        void StartRecording(bool showCountDown);
        void StopRecording();
        /// <summary>False when it could not pause.</summary>
        bool PauseRecording();
        /// <summary>False when it could not resume.</summary>
        bool ResumeRecording();
        /// <summary>True when an error was raised for the current recording.</summary>
        bool HasSDKError();
        void SetScreenMaxFrameRate(int frameRate);
        void SetScreenEncoder(ScreenEncoderMode encoderMode);
        /// <summary>Recorded time in whole milliseconds, pauses excluded.</summary>
        long DurationMS();
        /// <summary>The folder the recording is written to.</summary>
        void SetOutputPath(string outputPath);
        void SetTRECFileName(string trecFileName);
        /// <summary>Rebuilds a recording left by a crash; false when it could not.</summary>
        bool RecoverRecording(string folder, string input, string output);

        /// <summary>The screen region to record, in pixels.</summary>
        void SetRecordingRect(Rectangle rect);
        void SetCaptureScreen(bool capture);
        /// <summary>Hides a window from the capture, or shows it again.</summary>
        void MaskWindow(IntPtr window, bool mask);
        bool IsWindowMaskingAvailable();

        IEnumerable<string> LoadCameraDevices();
        /// <summary>Returns a WebcamError value, 0 for none.</summary>
        int ChangeCameraDeviceTo(string cameraName);
        /// <summary>Releases the camera.</summary>
        void StopWebcamEngine();
        void SetCaptureCamera(bool capture);
        void SetCameraWidth(int width);
        void SetCameraHeight(int height);
        void SetCameraFrameRate(int frameRate);
        void ShowCameraPreview(IntPtr window);
        void StopCameraPreview(IntPtr window);
        /// <summary>The formats the named camera offers; empty for an unknown camera.</summary>
        List<CameraFormat> RetrieveCameraFormats(string cameraName);

        /// <summary>The microphones as (display name, device data) pairs.</summary>
        List<Tuple<string, string>> LoadAudioDevices();
        /// <summary>Switches to the microphone with the given device data.</summary>
        void ChangeAudioDeviceTo(string deviceData);
        int MaxVolumeLevel();
        int CurrentVolumeLevel();
        void SetCurrentVolumeLevel(int level);
        /// <summary>True when the system lets the program use the microphone.</summary>
        bool CanAccessMicrophone();
        void SetCaptureMicrophone(bool capture);
        /// <summary>Starts raising the volume events.</summary>
        void StartAudioPeakEngine();
        /// <summary>Stops raising the volume events.</summary>
        void StopAudioPeakEngine();
        bool HasAudioPlaybackDevice();
        void SetCaptureSystemAudio(bool capture);

        /// <summary>Asks the user for a folder; null when cancelled.</summary>
        string SelectFolder(IntPtr owner, string root);
    }
}
