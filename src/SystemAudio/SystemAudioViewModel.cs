/*
 * Controls whether system playback audio is captured. The record flag mirrors IRecorderConfig, and
 * turning it on or off switches capture and the audio peak engine through IRecorderGate.
 * Initialize must run once to restore the saved flag. A failed start at that point is silent,
 * while a failed toggle by the user shows an error. Every assignment of RecordSystemAudio saves
 * config and publishes RecordingStreamChanged. Level updates from SystemVolumeUpdated set the
 * inherited Volume until Dispose unsubscribes.
 */
using CamtasiaRecorder.AudioMeter;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.EventArg;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Properties;

namespace CamtasiaRecorder.SystemAudio
{
    /// <summary>
    /// ViewModel for getting the system audio
    /// </summary>
    public class SystemAudioViewModel : AudioVolumeViewModel, IDisposable
    {
        private readonly IRecorderGate _recorderGate;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IRecorderConfig _recorderConfig;
        private readonly IEventAggregator _eventAggregator;

        private ICommand _ToggleRecordSystemAudioCommand;
        private bool _RecordSystemAudio;

        public SystemAudioViewModel(IRecorderGate recorderGate, IRecorderDialogDisplayer recorderDialogDisplayer, IRecorderConfig recorderConfig, IEventAggregator eventAggregator)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _recorderConfig = recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // Removed again in Dispose(bool). Until then, every system level update from the gate
            // sets Volume.
            _recorderGate.SystemVolumeUpdated += OnVolumeUpdated;
        }

        public void Initialize()
        {
            RecordSystemAudio = _recorderConfig.RecordSystemAudio;
            if (RecordSystemAudio)
            {
                // No dialog at startup: if the saved setting is on but no playback device exists,
                // it is simply turned off, which also writes false to config.
                TurnOnSystemAudio(showErrorMsg: false);
            }
            else
            {
                TurnOffSystemAudio();
            }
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
                _recorderGate.SystemVolumeUpdated -= OnVolumeUpdated;
            }
        }

        private void OnVolumeUpdated(object sender, VolumeUpdatedArgs e) => Volume = e.Volume;

        private void TurnOnSystemAudio(bool showErrorMsg)
        {
            // Set true before the device check so config and listeners see recording as on. The
            // missing-device path then sets it back through TurnOffSystemAudio, so
            // RecordingStreamChanged is published twice.
            RecordSystemAudio = true;
            if (!_recorderGate.HasAudioPlaybackDevice())
            {
                if (showErrorMsg)
                {
                    _recorderDialogDisplayer.ShowMessage(Resources.IDS_Error_SystemAudioCannotBeRecorded,
                    MessageBoxImage.Error);
                }

                TurnOffSystemAudio();
                return;
            }

            _recorderGate.SetCaptureSystemAudio(true);
            _recorderGate.StartAudioPeakEngine();
        }

        private void TurnOffSystemAudio()
        {
            // Every step runs even when already off, so each call leaves capture disabled and the
            // peak engine stopped.
            RecordSystemAudio = false;
            _recorderGate.SetCaptureSystemAudio(false);
            _recorderGate.StopAudioPeakEngine();
        }

        private void ToggleRecordSystemAudio()
        {
           if (RecordSystemAudio)
            {
                TurnOffSystemAudio();
            }
            else
            {
                TurnOnSystemAudio(showErrorMsg: true);
            }
        }

        public ICommand ToggleRecordSystemAudioCommand => _ToggleRecordSystemAudioCommand 
            ?? (_ToggleRecordSystemAudioCommand = new RelayCommand(ToggleRecordSystemAudio));

        public bool RecordSystemAudio
        {
            get => _RecordSystemAudio;
            set
            {
                // The result of SetProperty is ignored, so config is saved and the event is
                // published even when the value does not change.
                SetProperty(ref _RecordSystemAudio, value);
                _recorderConfig.RecordSystemAudio = RecordSystemAudio;
                _eventAggregator.GetEvent<RecordingStreamChanged>().Publish();
            }
        }
    }
}
