/*
 * Drives the camera side of the recorder: it lists devices from the recorder gate, tracks the
 * selected device and whether the camera is recorded, and starts or stops the webcam engine to
 * match. Settings flow both ways with CameraConfig: Initialize reads the saved choices, and the
 * RecordCamera and SelectedCameraDevice setters write each change back. Previews are not driven
 * directly; ChangeCameraDevice publishes stop and show events that preview hosts act on. Until
 * Initialize runs, the device list is empty.
 */
using CamtasiaRecorder.Config;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.EventArg;

namespace CamtasiaRecorder.Camera
{
    public class CameraViewModel : BindableBase
    {
        private readonly IRecorderGate _recorderGate;
        private readonly SDKErrorHandler _sdkErrorHandler;
        private readonly RecorderOptions _options;
        private readonly CameraConfig _cameraConfig;
        /// <summary>
        /// The same collection instance is kept for the object's lifetime; LoadCameraDevices
        /// refills it in place, so bindings to CameraDevices stay valid.
        /// </summary>
        private ObservableCollection<CameraDeviceViewModel> _CameraDevices = new ObservableCollection<CameraDeviceViewModel>();
        private bool _RecordCamera;
        private CameraDeviceViewModel _selectedCameraDevice;

        public CameraViewModel(IRecorderGate recorderGate, CameraPreviewController cameraPreviewController,
                               IEventAggregator eventAggregator, IRecorderConfig recorderConfig,
                               RecorderOptions options, SDKErrorHandler sdkErrorHandler)
        {  
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _sdkErrorHandler = sdkErrorHandler ?? throw new ArgumentNullException(nameof(sdkErrorHandler));
            _options = options ?? throw new ArgumentNullException(nameof(options));
            CameraPreviewController = cameraPreviewController ?? throw new ArgumentNullException(nameof(cameraPreviewController));
            EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // Checked separately because only its CameraConfig is kept, not the config itself.
            if (recorderConfig == null)
            {
                throw new ArgumentNullException(nameof(recorderConfig));
            }

            _cameraConfig = recorderConfig.CameraConfig;
        }

        public void Initialize()
        {
            LoadCameraDevices();
            // Applies the configured size and frame rate before the camera is turned on or off,
            // while RecordCamera is still off, so it starts the camera neither early nor twice.
            UpdateCameraFormat();
            // The camera starts only if the config asks for it and a device exists. The setter
            // writes back to the config, so with no devices the saved flag becomes false.
            RecordCamera = CameraDevices.Any() && _cameraConfig.RecordCamera;
            InitializeSelectedCameraDevice();
            if (RecordCamera)
            {
                // Passing false suppresses error messages at startup; if the device fails,
                // TurnOnCamera leaves RecordCamera false.
                TurnOnCamera(false);
            }
            else
            {
                TurnOffCamera();
            }
        }

        private void InitializeSelectedCameraDevice()
        {
            if (CameraDevices.Any())
            {
                var deviceMatchingName = CameraDevices.Where(device => device.DisplayName == _cameraConfig.SelectedCameraName);
                // Prefers the device whose name matches the saved one; if that device is no longer
                // listed, the first device is used instead.
                SelectedCameraDevice = deviceMatchingName.Any() ? deviceMatchingName.First() : CameraDevices.First();
            }
            else
            {
                SelectedCameraDevice = null;
            }
        }

        public ObservableCollection<CameraDeviceViewModel> CameraDevices
        {
            get { return _CameraDevices; }
        }

        private void LoadCameraDevices()
        {
            var cameraDevices = _recorderGate.LoadCameraDevices();
            _CameraDevices.Clear();
            foreach (var cameraDevice in cameraDevices)
            {
                _CameraDevices.Add(new CameraDeviceViewModel(cameraDevice));
            }
        }

        public CameraPreviewController CameraPreviewController { get; }
        public IEventAggregator EventAggregator { get; }

        public bool RecordCamera
        {
            get
            {
                return _RecordCamera;
            }
            set
            {
                // SetProperty's result is ignored, so the config write and the
                // RecordingStreamChanged event happen on every assignment. When TurnOnCamera
                // fails, it sets the flag twice and the event is published twice.
                SetProperty(ref _RecordCamera, value);
                _cameraConfig.RecordCamera = RecordCamera;
                EventAggregator.GetEvent<RecordingStreamChanged>().Publish();
            }
        }

        public CameraDeviceViewModel SelectedCameraDevice
        {
            get { return _selectedCameraDevice; }
            set
            {
                // IsSelected flags are recalculated only when the selection actually changes,
                // leaving exactly the selected row true.
                if (SetProperty(ref _selectedCameraDevice, value))
                {
                    foreach (var cameraDevice in CameraDevices)
                    {
                        cameraDevice.IsSelected = cameraDevice == _selectedCameraDevice;
                    }
                }

                // A null selection never overwrites the saved name, so the last chosen camera is
                // remembered while no device is present.
                if (SelectedCameraDevice != null)
                {
                    _cameraConfig.SelectedCameraName = SelectedCameraDevice.DisplayName;
                }
            }
        }

        private ICommand _selectCameraDeviceCommand;
        public ICommand SelectCameraDeviceCommand
        {
            get
            {
                // Created once on first access and cached; it can always execute.
                return _selectCameraDeviceCommand ??
                    (_selectCameraDeviceCommand = new RelayCommand<CameraDeviceViewModel>(SelectCameraDevice,
                                                                                          _ => true));
            }
        }

        private void SelectCameraDevice(CameraDeviceViewModel cameraDevice)
        {
            SelectedCameraDevice = cameraDevice;
            // Picking a device while the camera is off also turns it on, and TurnOnCamera performs
            // the device switch.
            if (!RecordCamera && SelectedCameraDevice != null)
            {
                TurnOnCamera(true);
                return;
            }

            // With the camera already on, the device is switched directly, and a failure turns the
            // camera off completely.
            if (ChangeCameraDevice(cameraDevice, true) != WebcamError.weNone)
            {
                TurnOffCamera();
            }
        }

        private WebcamError ChangeCameraDevice(CameraDeviceViewModel cameraDevice, bool showErrorMsg)
        {
            // The preview is stopped before every switch, turning off included, and is shown again
            // only after a successful switch.
            EventAggregator.GetEvent<StopCameraPreviewEvent>().Publish();
            WebcamError webcamError = WebcamError.weNone;
            if (cameraDevice != null)
            {
                // The gate's numeric result is read as a WebcamError, where weNone means success.
                webcamError = (WebcamError)_recorderGate.ChangeCameraDeviceTo(cameraDevice.DisplayName);
                if (showErrorMsg)
                {
                    _sdkErrorHandler.HandleWebcamError(webcamError);
                }

                if (webcamError == WebcamError.weNone)
                {
                    EventAggregator.GetEvent<ShowCameraPreviewEvent>().Publish();
                }
            }
            else
            {
                // A null device means turn off: the engine is stopped and the result stays weNone,
                // so showErrorMsg has no effect here.
                _recorderGate.StopWebcamEngine();
            }

            return webcamError;
        }

        private ICommand _toggleRecordCameraCommand;
        public ICommand ToggleRecordCameraCommand
        {
            get
            {
                // Can execute only while at least one device is listed.
                return _toggleRecordCameraCommand ?? (_toggleRecordCameraCommand = new RelayCommand(ToggleRecordCamera, () => CameraDevices.Any()));
            }
        }

        private void ToggleRecordCamera()
        {
            if (RecordCamera)
            {
                TurnOffCamera();
            }
            else
            {
                TurnOnCamera(true);
            }
        }

        private void TurnOnCamera(bool showErrorMsg)
        {
            // Set true before switching and reverted if the switch fails; the gate is then told
            // the final state.
            RecordCamera = true;
            if (ChangeCameraDevice(SelectedCameraDevice, showErrorMsg) != WebcamError.weNone)
            {
                RecordCamera = false;
            }

            _recorderGate.SetCaptureCamera(RecordCamera);
        }

        private void TurnOffCamera()
        {
            RecordCamera = false;
            // The null device stops the preview and the webcam engine.
            ChangeCameraDevice(null, true);
            _recorderGate.SetCaptureCamera(RecordCamera);
        }

        public void HandleSDKErrorInPreview(SDKErrorEventArgs e)
        {
            //An SDKErrorEvent was raised by the camera thermometer
            _sdkErrorHandler.HandleWebcamSDKErrorInPreview(e);
            // After the error is reported, the camera is turned off.
            TurnOffCamera();
        }

        public void UpdateCameraFormat()
        {
            var width = _options.Get<int>(OptionIds.CameraWidth).Value;
            var height = _options.Get<int>(OptionIds.CameraHeight).Value;
            var captureRate = _options.Get<int>(OptionIds.CameraCaptureRate).Value;

            // Stored first because TurnOffCamera clears RecordCamera.
            var shouldRecordCamera = RecordCamera;
            if (shouldRecordCamera)
            {
                TurnOffCamera(); // Setting the width, height, or frameRate of the webcamEngine while recording will cause
                                 // the recording to have the wrong width, height, or frameRate
            }

            // All three values are applied while the engine is stopped.
            _recorderGate.SetCameraWidth(width);
            _recorderGate.SetCameraHeight(height);
            _recorderGate.SetCameraFrameRate(captureRate);

            if (shouldRecordCamera)
            {
                // The restart reports errors, unlike the silent start in Initialize.
                TurnOnCamera(true);
            }
        }
    }
}
