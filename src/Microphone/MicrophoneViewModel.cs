/*
 * Drives the microphone part of the recorder UI. It loads devices from IRecorderGate, keeps one
 * selected device and a record flag in step with MicrophoneConfig, and switches capture on or off
 * through the gate. Initialize must be called once after construction: it fills AudioDevices,
 * restores the record flag and the selected device from config, and then turns the microphone on
 * or off. Every assignment to RecordMicrophoneAudio is written back to config and publishes
 * RecordingStreamChanged. Level updates from the gate's MicrophoneVolumeUpdated event set the
 * inherited Volume until Dispose unsubscribes.
 */
using CamtasiaRecorder.AudioMeter;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.EventArg;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Properties;

namespace CamtasiaRecorder.Microphone
{
    /// <summary>
    /// ViewModel for microphone control
    /// </summary>
    public class MicrophoneViewModel : AudioVolumeViewModel, IDisposable
    {
        /// <summary>
        /// Sent to ChangeAudioDeviceTo in place of a device's data when the device is null, which
        /// is how TurnOffMicrophone detaches the current device.
        /// </summary>
        private const string NO_MICROPHONE = "NO_MIC:-1";

        private readonly IRecorderGate _recorderGate;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The shared config section that the record flag and the selected device name are written
        /// to on every change.
        /// </summary>
        private readonly MicrophoneConfig _microphoneConfig;

        private ObservableCollection<MicrophoneDeviceViewModel> _audioDevices
            = new ObservableCollection<MicrophoneDeviceViewModel>();

        private bool _recordMicrophoneAudio;
        private int _maxVolumeLevel;
        private int _currentVolumeLevel;
        private MicrophoneDeviceViewModel _selectedAudioDevice;

        private ICommand _selectAudioDeviceCommand;
        private ICommand _toggleMicrophoneCommand;

        public MicrophoneViewModel(IRecorderGate recorderGate, IRecorderDialogDisplayer recorderDialogDisplayer, IRecorderConfig recorderConfig, IEventAggregator eventAggregator)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            if (recorderConfig == null)
            {
                throw new ArgumentNullException(nameof(recorderConfig));
            }
            _microphoneConfig = recorderConfig.MicrophoneConfig;

            // Removed again in Dispose(bool). Until then, every microphone level update from the
            // gate sets Volume.
            _recorderGate.MicrophoneVolumeUpdated += OnVolumeUpdated;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _recorderGate.MicrophoneVolumeUpdated-= OnVolumeUpdated;
            }
        }

        private void OnVolumeUpdated(object sender, VolumeUpdatedArgs e) => Volume = e.Volume;

        public void Initialize()
        {
            LoadAudioDevices();

            // Recording is restored only when at least one device exists. With an empty list it is
            // forced off even if config says to record, and the setter then writes false back to
            // config.
            RecordMicrophoneAudio = AudioDevices.Any() && _microphoneConfig.RecordMicrophone;

            // The selection is made before turning on, because TurnOnMicrophone switches the gate
            // to SelectedAudioDevice.
            InitializeSelectedAudioDevice();

            // CheckMicrophoneAccessibility runs first and, when access is denied, also clears
            // RecordMicrophoneAudio and capture.
            if (CheckMicrophoneAccessibility() && RecordMicrophoneAudio)
            {
                TurnOnMicrophone();
            }
            else
            {
                // This also runs when no devices exist, so the gate is sent NO_MICROPHONE and
                // capture is stopped.
                TurnOffMicrophone();
            }
        }

        /// <summary>
        /// Determines which audio device is selected based on the config
        /// </summary>
        private void InitializeSelectedAudioDevice()
        {
            // IF we have audio devices
            if (AudioDevices.Any())
            {
                // Select the audio device from the config, if there isn't one use the first device
                var findSelectedDevice = AudioDevices.Where(device => device.DisplayName == _microphoneConfig.SelectedMicrophoneName);
                // For example, if config names "USB Mic" and no loaded device has that display
                // name, the first device is chosen, and the setter then overwrites the saved name
                // with that device's name.
                SelectedAudioDevice = findSelectedDevice.Any() ? findSelectedDevice.First() : AudioDevices.First();
            }
            else
            {
                // Setting null when the list is empty saves no microphone name, if the previous
                // value was not null.
                SelectedAudioDevice = null;
            }
        }

        public bool RecordMicrophoneAudio
        {
            get => _recordMicrophoneAudio;
            set
            {
                // The result of SetProperty is ignored, so config is written and
                // RecordingStreamChanged is published on every assignment, even when the value is
                // unchanged.
                SetProperty(ref _recordMicrophoneAudio, value);
                _microphoneConfig.RecordMicrophone = RecordMicrophoneAudio;

                _eventAggregator.GetEvent<RecordingStreamChanged>().Publish();
            }
        }

        public int MaxVolumeLevel
        {
            get => _maxVolumeLevel;
            set => SetProperty(ref _maxVolumeLevel, value);
        }

        public int CurrentVolumeLevel
        {
            get => _currentVolumeLevel;
            set
            {
                // The gate is told only when the value differs from the cached one. A binding that
                // assigns the same level again does not reach the gate.
                var valueWasSet = SetProperty(ref _currentVolumeLevel, value);
                if (valueWasSet)
                {
                    _recorderGate.SetCurrentVolumeLevel(CurrentVolumeLevel);
                }
            }
        }

        public MicrophoneDeviceViewModel SelectedAudioDevice
        {
            get => _selectedAudioDevice;
            set
            {
                // On a real change, IsSelected is recomputed across the list, and the new display
                // name is saved to config. Selecting null saves a null name.
                var valueWasSet = SetProperty(ref _selectedAudioDevice, value);
                if (valueWasSet)
                {
                    foreach (var audioDevice in AudioDevices)
                    {
                        audioDevice.IsSelected = audioDevice == _selectedAudioDevice;
                    }

                    _microphoneConfig.SelectedMicrophoneName = SelectedAudioDevice?.DisplayName;
                }
            }
        }

        public ObservableCollection<MicrophoneDeviceViewModel> AudioDevices { get => _audioDevices; }

        private void LoadAudioDevices()
        {
            var audioDevices = _recorderGate.LoadAudioDevices();

            // Clearing first means a second call replaces the list instead of appending to it.
            // Item1 of each tuple becomes the display name and Item2 becomes the device data.
            AudioDevices.Clear();
            foreach (var audioDevice in audioDevices)
            {
                AudioDevices.Add(new MicrophoneDeviceViewModel(audioDevice.Item1, audioDevice.Item2));
            }
        }

        /// <summary>
        /// Always executable. The command parameter is the clicked device entry, and it may be
        /// null.
        /// </summary>
        public ICommand SelectAudioDeviceCommand => _selectAudioDeviceCommand 
            ?? (_selectAudioDeviceCommand = new RelayCommand<MicrophoneDeviceViewModel>(SelectAudioDevice, _ => true));

        private void SelectAudioDevice(MicrophoneDeviceViewModel audioDevice)
        {
            SelectedAudioDevice = audioDevice;

            // If microphone is not selected, then select microphone
            // If audioDevice does not have device data, disable microphone
            if (!RecordMicrophoneAudio && SelectedAudioDevice != null)
            {
                TurnOnMicrophone();
            }
            else
            {
                // Recording is already on here, or the device is null. Only the device is
                // switched: a null device detaches through NO_MICROPHONE and leaves the record
                // flag as it is.
                ChangeAudioDevice(audioDevice);
            }
        }
        
        /// <summary>
        /// Returns false only when a non-null device cannot be accessed. In that case
        /// CheckMicrophoneAccessibility has already cleared the record flag and capture, the error
        /// dialog is shown, and the gate keeps its previous device.
        /// </summary>
        private bool ChangeAudioDevice(MicrophoneDeviceViewModel audioDevice)
        {
            // If audioDevice is null, then we turn off the Microphone, no access check is needed
            if (audioDevice != null)
            {
                // Check for microphone accessibility first
                var canAccessMicrophone = CheckMicrophoneAccessibility();
                if (!canAccessMicrophone)
                {
                    _recorderDialogDisplayer.ShowMessage(string.Format(Resources.IDS_Error_CannotAccessMicrophone, RecorderDefines.RecorderName), MessageBoxImage.Error);
                    return false;
                }
            }

            var device = audioDevice == null ? NO_MICROPHONE : audioDevice.DeviceData;
            _recorderGate.ChangeAudioDeviceTo(device);

            // Both levels are read back after every switch, including a switch to no device, so
            // the slider range and position follow whichever device is now attached.
            MaxVolumeLevel = _recorderGate.MaxVolumeLevel();
            CurrentVolumeLevel = _recorderGate.CurrentVolumeLevel();
            return true;
        }

        /// <summary>
        /// Disabled while the device list is empty.
        /// </summary>
        public ICommand ToggleRecordMicrophoneCommand => _toggleMicrophoneCommand 
            ?? (_toggleMicrophoneCommand = new RelayCommand(ToggleMicrophone, () => AudioDevices.Any()));

        private void ToggleMicrophone()
        {
            if (RecordMicrophoneAudio)
            {
                TurnOffMicrophone();
            }
            else
            {
                TurnOnMicrophone();
            }
        }
        
        private void TurnOnMicrophone()
        {
            // The flag is set before the switch so that config and RecordingStreamChanged see
            // recording as on. If the switch fails, TurnOffMicrophone sets it back, which
            // publishes the event a second time.
            RecordMicrophoneAudio = true;
            var hasChangedAudioDevice = ChangeAudioDevice(SelectedAudioDevice);
            if (!hasChangedAudioDevice)
            {
                TurnOffMicrophone();
                return;
            }

            _recorderGate.StartAudioPeakEngine();
            // RecordMicrophoneAudio can only be true at this point, since a failed switch has
            // already returned above.
            _recorderGate.SetCaptureMicrophone(RecordMicrophoneAudio);
        }

        private void TurnOffMicrophone()
        {
            // Every step runs even when the microphone is already off, so each call ends with no
            // device attached, the peak engine stopped and capture off.
            RecordMicrophoneAudio = false;
            ChangeAudioDevice(null);
            _recorderGate.StopAudioPeakEngine();
            _recorderGate.SetCaptureMicrophone(false);
        }

        /// <summary>
        /// Besides returning the answer, a denied check turns recording off and stops capture as a
        /// side effect, so its callers do not clear them again.
        /// </summary>
        private bool CheckMicrophoneAccessibility()
        {
            var canAccessMicrophone = _recorderGate.CanAccessMicrophone(); 
            if (!canAccessMicrophone)
            {
                RecordMicrophoneAudio = false;
                _recorderGate.SetCaptureMicrophone(false);
                return false;
            }
            return true;
        }
    }
}
