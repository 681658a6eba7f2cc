// Stand-in for the native capture engine: keeps its settings, times the recording, writes a text file in place of the streams.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using WPFRecorderInteropTypes.DataTypes;
using WPFRecorderInteropTypes.EventArg;

namespace WPFRecorderInteropTypes
{
    /// <summary>
    /// Reports one camera, one microphone and a playback device, keeps every setting and runs a
    /// recording clock. Its recording file is created on start, written each second while the
    /// clock runs and ended on stop with a list of what was recorded.
    /// </summary>
    public class RecorderGate : IRecorderGate
    {
        private const string CameraName = "Stand-in camera";
        private const string MicrophoneName = "Stand-in microphone";
        private const string MicrophoneData = "STANDIN_MIC:0";
        private const int WebcamErrorCanNotChangeDevice = 3;
        private const int RecorderErrorVideoWriteFailed = 11;
        private const uint WDA_NONE = 0x0;
        private const uint WDA_EXCLUDEFROMCAPTURE = 0x11;

        private readonly List<CameraFormat> _cameraFormats = new List<CameraFormat>
        {
            new CameraFormat(1920, 1080, 30), new CameraFormat(1280, 720, 30),
            new CameraFormat(1280, 720, 60), new CameraFormat(640, 480, 30)
        };
        private readonly Stopwatch _clock = new Stopwatch();
        private readonly Timer _peakTimer;
        private readonly Timer _writeTimer;
        private readonly object _fileLock = new object();
        private SynchronizationContext _eventContext;
        private IntPtr _instanceHandle;
        private IntPtr _previewWindow;
        private bool _isRecording;
        private bool _hasSDKError;
        private bool _peakStopRequested;
        private int _peakTick;
        private Rectangle _recordingRect;
        private bool _captureScreen, _captureCamera, _captureMicrophone, _captureSystemAudio;
        private int _screenMaxFrameRate;
        private ScreenEncoderMode _screenEncoder;
        private string _outputPath = string.Empty;
        private string _trecFileName;
        private string _recordingFile;
        private string _cameraDevice;
        private int _cameraWidth, _cameraHeight, _cameraFrameRate;
        private string _audioDevice;
        private int _volumeLevel = 75;

        public RecorderGate()
        {
            _peakTimer = new Timer(OnPeakTimer);
            _writeTimer = new Timer(OnWriteTimer);
        }

        public event EventHandler<SDKErrorEventArgs> SDKErrorRaised;
        public event EventHandler<VolumeUpdatedArgs> MicrophoneVolumeUpdated;
        public event EventHandler<VolumeUpdatedArgs> SystemVolumeUpdated;

        /// <summary>
        /// Stores the module handle; volume events are posted to the calling (UI) thread from then on.
        /// </summary>
        public void Initialize(IntPtr instanceHandle)
        {
            _instanceHandle = instanceHandle;
            _eventContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Creates the recording file. With a countdown the clock waits for ResumeRecording.
        /// </summary>
        public void StartRecording(bool showCountDown)
        {
            _isRecording = true;
            _hasSDKError = false;
            _clock.Reset();
            if (!showCountDown)
            {
                _clock.Start();
            }
            _recordingFile = Path.Combine(_outputPath, _trecFileName);
            WriteRecording(File.WriteAllText, "Stand-in recording: no video or audio was captured." + Environment.NewLine);
            _writeTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Writes to the recording file while recording, as the engine writes what it captures;
        /// the first failure is raised once as a write error, posted like the volume events.
        /// </summary>
        private void WriteRecording(Action<string, string> write, string text)
        {
            lock (_fileLock)
            {
                if (!_isRecording || _hasSDKError)
                {
                    return;
                }
                try
                {
                    write(_recordingFile, text);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    _hasSDKError = true;
                    Raise(SDKErrorRaised, new SDKErrorEventArgs(RecorderErrorVideoWriteFailed, 0, 0));
                }
            }
        }

        /// <summary>
        /// Adds a line each second while the clock runs, that is, while not paused or counting down.
        /// </summary>
        private void OnWriteTimer(object state)
        {
            if (_clock.IsRunning)
            {
                WriteRecording(File.AppendAllText, $"Recorded {DurationMS()} ms{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Ends the recording file with what was recorded; raises nothing, so a file that cannot be
        /// ended is left to the program's save to report.
        /// </summary>
        public void StopRecording()
        {
            lock (_fileLock)
            {
                if (!_isRecording)
                {
                    return;
                }

                _isRecording = false;
                _writeTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _clock.Stop();
            }
            var lines = new[]
            {
                _captureScreen ? $"Screen: {_recordingRect}, up to {_screenMaxFrameRate} fps, {_screenEncoder} encoder" : "Screen: off",
                _captureCamera && _cameraDevice != null ? $"Camera: {_cameraDevice}, {_cameraWidth}x{_cameraHeight} at {_cameraFrameRate} fps" : "Camera: off",
                _captureMicrophone && _audioDevice == MicrophoneData ? $"Microphone: {MicrophoneName}, level {_volumeLevel}" : "Microphone: off",
                "System audio: " + (_captureSystemAudio ? "on" : "off"),
                $"Duration: {DurationMS()} ms"
            };
            try
            {
                File.AppendAllLines(_recordingFile, lines);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Stops the clock; false when no recording is running.
        /// </summary>
        public bool PauseRecording()
        {
            _clock.Stop();
            return _isRecording;
        }

        /// <summary>
        /// Starts the clock; false when no recording is running.
        /// </summary>
        public bool ResumeRecording()
        {
            if (_isRecording)
            {
                _clock.Start();
            }
            return _isRecording;
        }

        public bool HasSDKError() => _hasSDKError;

        public void SetScreenMaxFrameRate(int frameRate) => _screenMaxFrameRate = frameRate;

        public void SetScreenEncoder(ScreenEncoderMode encoderMode) => _screenEncoder = encoderMode;

        public long DurationMS() => _clock.ElapsedMilliseconds;

        public void SetOutputPath(string outputPath) => _outputPath = outputPath ?? string.Empty;

        public void SetTRECFileName(string trecFileName) => _trecFileName = trecFileName;

        /// <summary>
        /// Copies input (a full path, or a name in folder) to output; false when input is missing
        /// or cannot be copied.
        /// </summary>
        public bool RecoverRecording(string folder, string input, string output)
        {
            try
            {
                File.Copy(Path.Combine(folder, input), output, true);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void SetRecordingRect(Rectangle rect) => _recordingRect = rect;

        public void SetCaptureScreen(bool capture) => _captureScreen = capture;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowDisplayAffinity(IntPtr window, uint affinity);

        public void MaskWindow(IntPtr window, bool mask) => SetWindowDisplayAffinity(window, mask ? WDA_EXCLUDEFROMCAPTURE : WDA_NONE);

        /// <summary>
        /// Excluding a window from capture needs Windows 10 version 2004 or later.
        /// </summary>
        public bool IsWindowMaskingAvailable() => Environment.OSVersion.Version >= new Version(10, 0, 19041);

        public IEnumerable<string> LoadCameraDevices() => new[] { CameraName };

        public int ChangeCameraDeviceTo(string cameraName)
        {
            if (cameraName != CameraName)
            {
                return WebcamErrorCanNotChangeDevice;
            }
            _cameraDevice = cameraName;
            return 0;
        }

        public void StopWebcamEngine()
        {
            _cameraDevice = null;
            _previewWindow = IntPtr.Zero;
        }

        public void SetCaptureCamera(bool capture) => _captureCamera = capture;

        public void SetCameraWidth(int width) => _cameraWidth = width;

        public void SetCameraHeight(int height) => _cameraHeight = height;

        public void SetCameraFrameRate(int frameRate) => _cameraFrameRate = frameRate;

        /// <summary>
        /// Remembers the preview window; the stand-in has no video to draw in it.
        /// </summary>
        public void ShowCameraPreview(IntPtr window) => _previewWindow = window;

        public void StopCameraPreview(IntPtr window)
        {
            if (_previewWindow == window)
            {
                _previewWindow = IntPtr.Zero;
            }
        }

        public List<CameraFormat> RetrieveCameraFormats(string cameraName)
            => cameraName == CameraName ? new List<CameraFormat>(_cameraFormats) : new List<CameraFormat>();

        public List<Tuple<string, string>> LoadAudioDevices()
            => new List<Tuple<string, string>> { Tuple.Create(MicrophoneName, MicrophoneData) };

        public void ChangeAudioDeviceTo(string deviceData) => _audioDevice = deviceData;

        public int MaxVolumeLevel() => 100;

        public int CurrentVolumeLevel() => _volumeLevel;

        public void SetCurrentVolumeLevel(int level) => _volumeLevel = level;

        public bool CanAccessMicrophone() => true;

        public void SetCaptureMicrophone(bool capture) => _captureMicrophone = capture;

        public void StartAudioPeakEngine()
        {
            _peakStopRequested = false;
            _peakTimer.Change(100, 100);
        }

        /// <summary>
        /// Microphone and system audio share the engine: it stops, after one last zero level,
        /// once neither is captured.
        /// </summary>
        public void StopAudioPeakEngine() => _peakStopRequested = true;

        /// <summary>
        /// Each captured stream gets a level swinging between 60% and 100% of the volume setting;
        /// the others get 0.
        /// </summary>
        private void OnPeakTimer(object state)
        {
            bool microphone = _captureMicrophone, systemAudio = _captureSystemAudio;
            if (_peakStopRequested && !microphone && !systemAudio)
            {
                _peakTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            int step = _peakTick++ % 20;
            int level = _volumeLevel * (60 + 4 * (step < 10 ? step : 20 - step)) / 100;
            Raise(MicrophoneVolumeUpdated, new VolumeUpdatedArgs(microphone ? level : 0));
            Raise(SystemVolumeUpdated, new VolumeUpdatedArgs(systemAudio ? level : 0));
        }

        private void Raise<TArgs>(EventHandler<TArgs> handler, TArgs args)
        {
            SendOrPostCallback raise = _ => handler?.Invoke(this, args);
            if (_eventContext == null)
            {
                raise(null);
            }
            else
            {
                _eventContext.Post(raise, null);
            }
        }

        public bool HasAudioPlaybackDevice() => true;

        public void SetCaptureSystemAudio(bool capture) => _captureSystemAudio = capture;

        /// <summary>
        /// Shows WPF's folder picker over the owner window; null when cancelled.
        /// </summary>
        public string SelectFolder(IntPtr owner, string root)
        {
            var dialog = new OpenFolderDialog { InitialDirectory = root };
            var ownerWindow = HwndSource.FromHwnd(owner)?.RootVisual as Window;
            var picked = ownerWindow == null ? dialog.ShowDialog() : dialog.ShowDialog(ownerWindow);
            return picked == true ? dialog.FolderName : null;
        }
    }
}
