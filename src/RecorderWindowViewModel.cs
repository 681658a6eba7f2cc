/*
 * Runs one recording session for the recorder window. It gathers the system audio, camera,
 * microphone and screen view models, sends frame-rate and encoder choices to the recorder gate,
 * and moves the state among Stopped, WaitForCountDown, Recording and Paused. A start creates the
 * temp recording folder, registers it for crash recovery, opens the recording window and starts
 * the gate; when the countdown completes, the window resumes through ResumeRecording. Every stop
 * goes through StopRecording, and SaveRecording then asks a file name rule for a name and either
 * hands the temp file to the file manager or deletes it. An SDK error from the gate saves a
 * running recording, or goes to the camera preview when stopped.
 */
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Core;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.RecordingUI;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.SystemAudio;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using WPFRecorderInteropTypes.EventArg;

namespace CamtasiaRecorder
{
    public class RecorderWindowViewModel : BindableBase, IDisposable
    {
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IRecordingWindowDisplayer _recordingWindowDisplayer;
        private readonly IRecorderGate _recorderGate;
        private readonly ICrashRecoveryState _crashRecoveryState;
        private readonly IRecordingWindowController _recordingWindowController;
        private readonly IRecorderConfig _recorderConfig;
        private readonly ITempTrecFile _tempTrecFile;
        private readonly SDKErrorHandler _sdkErrorHandler;
        private readonly IDialogService _dialogService;
        private readonly IOptionsRepository _optionsRepository;
        private readonly RecorderOptions _recorderOptions;
        private readonly IMouseUtils _mouseUtils;
        private readonly IRecordingFileManager _recordingFileManager;
        private readonly IRecorderFileNameRulePicker _recorderFileNameRulePicker;
        /// <summary>
        /// Marks that no cursor position is saved. RestoreMousePositionIfNeeded compares against
        /// it, and both a start and a completed restore reset to it.
        /// </summary>
        private readonly Point _invalidCursorPos = new Point(int.MaxValue, int.MaxValue);

        /// <summary>
        /// Guards against re-entry while an SDK error is handled. If SDKErrorRaised fires again
        /// while handling is in progress, for example during SaveRecording, the nested call returns
        /// at once.
        /// </summary>
        private bool _isHandlingSDKError = false;
        private RecordingState _recordingState = RecordingState.Stopped;
        /// <summary>
        /// Holds the cursor position captured on a successful pause, for use on resume.
        /// </summary>
        private Point _pauseCursorPos;
        private ICommand _restartRecordingCommand;
        private ICommand _toggleLargeCameraPreviewCommand;
        private bool _isShowingLargeWebcamPreview;

        public RecorderWindowViewModel(SystemAudioViewModel systemAudioVM,
                                       CameraViewModel cameraVM,
                                       MicrophoneViewModel micVM,
                                       ScreenViewModel screenVM,
                                       IRecorderDialogDisplayer recorderDialogDisplayer,
                                       IRecordingWindowDisplayer recordingWindowDisplayer,
                                       ITempTrecFile tempTrecFile,
                                       DurationDisplayViewModel durationDisplayVM,
                                       IRecorderGate recorderGate,
                                       CameraPreviewController cameraPreviewController,
                                       IEventAggregator eventAggregator,
                                       SDKErrorHandler sdkErrorHandler,
                                       IRecordingWindowController recordingWindowController,
                                       IRecorderConfig recorderConfig,
                                       ICrashRecoveryState crashRecoveryState,
                                       IRecorderCommands recorderCommands,
                                       IDialogService dialogService,
                                       IOptionsRepository optionsRepository,
                                       RecorderOptions recorderOptions,
                                       IMouseUtils mouseUtils,
                                       IRecordingFileManager recordingFileManager,
                                       IRecorderFileNameRulePicker recorderFileNameRulePicker
            )
        {
            SystemAudioVM = systemAudioVM ?? throw new ArgumentNullException(nameof(systemAudioVM));
            CameraVM = cameraVM ?? throw new ArgumentNullException(nameof(cameraVM));
            MicrophoneVM = micVM ?? throw new ArgumentNullException(nameof(micVM));
            ScreenVM = screenVM ?? throw new ArgumentNullException(nameof(screenVM));
            DurationVM = durationDisplayVM ?? throw new ArgumentNullException(nameof(durationDisplayVM));
            CameraPreviewController = cameraPreviewController
                ?? throw new ArgumentNullException(nameof(cameraPreviewController));
            EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _recorderDialogDisplayer = recorderDialogDisplayer
                ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _recordingWindowDisplayer = recordingWindowDisplayer
                ?? throw new ArgumentNullException(nameof(recordingWindowDisplayer));
            _tempTrecFile = tempTrecFile
                ?? throw new ArgumentNullException(nameof(tempTrecFile));
            _recorderGate = recorderGate
                ?? throw new ArgumentNullException(nameof(recorderGate));
            _sdkErrorHandler = sdkErrorHandler ?? throw new ArgumentNullException(nameof(sdkErrorHandler));
            _crashRecoveryState = crashRecoveryState
                ?? throw new ArgumentNullException(nameof(crashRecoveryState));
            _recordingWindowController = recordingWindowController
                ?? throw new ArgumentNullException(nameof(recordingWindowController));
            _recorderConfig = recorderConfig
                ?? throw new ArgumentNullException(nameof(recorderConfig));
            RecorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _optionsRepository = optionsRepository ?? throw new ArgumentNullException(nameof(optionsRepository));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            _mouseUtils = mouseUtils ?? throw new ArgumentNullException(nameof(mouseUtils));
            _recordingFileManager = recordingFileManager ?? throw new ArgumentNullException(nameof(recordingFileManager));
            _recorderFileNameRulePicker =
                recorderFileNameRulePicker ?? throw new ArgumentNullException(nameof(recorderFileNameRulePicker));

            // Subscribed here and removed in Dispose(true). Until Dispose runs, the gate's event
            // keeps a reference to this view model.
            _recorderGate.SDKErrorRaised += OnSDKErrorRaised;
            // Registers the toggle into a shared composite command. Its can-execute follows
            // CanStartRecording, and ObservesProperty re-queries it when that property's change
            // notification is raised, as the RecordingStreamChanged subscription below does.
            RecorderCommands.ToggleRecordingStateCommand.RegisterCommand(
                new DelegateCommand(ToggleRecordingState, () => CanStartRecording)
                .ObservesProperty(() => CanStartRecording));
            // Stop has no can-execute condition. It always stops and then asks where to save.
            RecorderCommands.StopRecordingCommand.RegisterCommand(new DelegateCommand(SaveRecording));
            ShowOptionsDialogCommand = new DelegateCommand(ShowOptionsDialog);

            // When the countdown completes, the handler closes the countdown window and leaves
            // WaitForCountDown through ResumeRecording.
            EventAggregator.GetEvent<CountDownCompletedEvent>().Subscribe(OnCountDownCompleted);
            // Re-evaluates CanStartRecording whenever a stream is switched, so the toggle
            // command's enabled state follows.
            EventAggregator.GetEvent<RecordingStreamChanged>().Subscribe(() => RaisePropertyChanged(nameof(CanStartRecording)));
        }

        /// <summary>
        /// Passes the dialog a clone rather than _recorderOptions itself. Only an OK result saves
        /// the options returned by the dialog through the repository and refreshes the camera
        /// format.
        /// </summary>
        private void ShowOptionsDialog()
        {
            var dialogOptions = _recorderOptions.Clone();
            // With no camera selected, an empty name goes to the dialog.
            var cameraDisplayName = CameraVM.SelectedCameraDevice == null
                ? string.Empty : CameraVM.SelectedCameraDevice.DisplayName;
            var parameters = new DialogParameters
            {
                { RecorderDialogNames.RecorderOptionsDialogParameters, dialogOptions },
                { RecorderDialogNames.RecorderOptionsDialogParameterCameraName, cameraDisplayName }
            };

            _dialogService.ShowDialog(RecorderDialogNames.OptionsDialog, parameters, dialogResult =>
            {
                if (dialogResult.Result == ButtonResult.OK)
                {
                    var updatedOptions = dialogResult.Parameters
                        .GetValue<RecorderOptions>(RecorderDialogNames.RecorderOptionsDialogParameters);
                    _optionsRepository.SaveOptions(updatedOptions);
                    CameraVM.UpdateCameraFormat();
                }
            });
        }

        private void OnCountDownCompleted()
        {
            _recordingWindowDisplayer.CloseCountDownWindow();
            ResumeRecording();
        }

        public SystemAudioViewModel SystemAudioVM { get; }
        public CameraViewModel CameraVM { get; }
        public MicrophoneViewModel MicrophoneVM { get; }
        public ScreenViewModel ScreenVM { get; }
        public DurationDisplayViewModel DurationVM { get; }
        public CameraPreviewController CameraPreviewController { get; }
        public IEventAggregator EventAggregator { get; }
        public IRecorderCommands RecorderCommands { get; }

        /// <summary>
        /// Any state other than Stopped counts as recording, including WaitForCountDown and Paused.
        /// In those states the error is reported and the recording is stopped and saved; when
        /// stopped, the camera preview handles the error.
        /// </summary>
        private void OnSDKErrorRaised(object sender, SDKErrorEventArgs e)
        {
            if (_isHandlingSDKError)
            {
                return;
            }

            _isHandlingSDKError = true;
            if (RecordingState != RecordingState.Stopped)
            {
                _sdkErrorHandler.HandleSDKErrorInRecording(e);
                SaveRecording();
            }
            else
            {
                CameraVM.HandleSDKErrorInPreview(e);
            }
            _isHandlingSDKError = false;
        }

        #region Dispose Pattern Method

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                _recorderGate.SDKErrorRaised -= OnSDKErrorRaised;
            }
        }

        #endregion

        /// <summary>
        /// PauseButtonText is derived from this state, so a real change also raises that property's
        /// notification.
        /// </summary>
        public RecordingState RecordingState
        {
            get { return _recordingState; }
            set
            {
                if (SetProperty(ref _recordingState, value))
                {
                    RaisePropertyChanged(nameof(PauseButtonText));
                }
            }
        }

        /// <summary>
        /// True when at least one of the four sources is enabled. With all four off, the toggle
        /// command is disabled.
        /// </summary>
        public bool CanStartRecording
        {
            get
            {
                return SystemAudioVM.RecordSystemAudio ||
                       CameraVM.RecordCamera ||
                       MicrophoneVM.RecordMicrophoneAudio ||
                       ScreenVM.RecordScreen;
            }
        }

        /// <summary>
        /// Sets the format before the gate starts. The temp file is created before the crash
        /// recovery location is set, because that location is read from CurrentTempTrecFolder. The
        /// rest runs only after the recording window controller's start has completed.
        /// </summary>
        private async Task StartRecordingAsync()
        {
            SetupRecordingFormat();

            _tempTrecFile.CreateTempTrecFile();
            _crashRecoveryState.SetRecoveryLocation(_tempTrecFile.CurrentTempTrecFolder);
            ScreenVM.SetRecordingRect();

            await _recordingWindowController.StartRecordingAsync(this);

            EventAggregator.GetEvent<StartRecordingEvent>().Publish();

            // Clears any cursor position left from an earlier session, so a resume before any
            // pause does not move the mouse.
            _pauseCursorPos = _invalidCursorPos;

            var showCountDown = _recorderOptions.Get<bool>(OptionIds.ShowCountDown).Value;
            _recorderGate.StartRecording(showCountDown);
            // With a countdown, the state stays WaitForCountDown until OnCountDownCompleted
            // resumes. The duration timer below still starts right away.
            RecordingState = showCountDown ? RecordingState.WaitForCountDown : RecordingState.Recording;
            _recordingWindowController.ShowCountDownIfRequired();
            DurationVM.StartTimer();
        }

        private void SetupRecordingFormat()
        {
            var maxFrameRate = _recorderOptions.Get<int>(OptionIds.ScreenMaxFrameRate).Value;
            // Snaps the configured rate to the entry in ScreenFrameRateCollection with the
            // smallest absolute difference. OrderBy is stable, so on a tie the earlier entry wins.
            // For example, with entries 15 and 30 and an option of 22, the distances are 7 and 8,
            // so 15 is used. First throws if the collection is empty.
            var nearestFrameRate = RecorderDefines.ScreenFrameRateCollection.OrderBy(f => Math.Abs(f - maxFrameRate)).First();
            _recorderGate.SetScreenMaxFrameRate(nearestFrameRate);

            var screenEncoderMode = _recorderOptions.Get<ScreenEncoderMode>(OptionIds.ScreenEncoder).Value;
            _recorderGate.SetScreenEncoder(screenEncoderMode);
        }

        /// <summary>
        /// Stops before any name is asked for, so the state is already Stopped while the naming
        /// prompt is shown.
        /// </summary>
        private void SaveRecording()
        {
            StopRecording();
            var rule = _recorderFileNameRulePicker.GetPicker();
            SaveRecording(rule);
        }

        /// <summary>
        /// A null or empty name makes the user choose between deleting and naming again. Any choice
        /// other than Delete calls back with the same rule, so the prompt repeats until a name is
        /// given or deletion is chosen. Any exception from naming, the prompt, deleting or saving
        /// is caught by the innermost call and shown as a save error.
        /// </summary>
        private void SaveRecording(IRecordingFileNameRule rule)
        {
            try
            {
                var filename = rule.CreateFileName();
                if (string.IsNullOrEmpty(filename))
                {
                    if (_recorderDialogDisplayer.ConfirmDeleteAfterSaveIsCancelled() == DeleteConfirmChoice.Delete)
                    {
                        DeleteRecording();
                    }
                    else
                    {
                        SaveRecording(rule);
                    }
                }
                else
                {
                    _recordingFileManager.SaveRecording(_tempTrecFile.CurrentTempTrecFile, filename);
                }
            }
            catch
            {
                _recorderDialogDisplayer.ShowErrorSavingRecordingError();
            }
        }

        /// <summary>
        /// Stops the recording itself because RestartRecording reaches here while a recording is
        /// paused or running.
        /// </summary>
        private void DeleteRecording()
        {
            StopRecording();
            _recordingFileManager.DeleteTemporaryRecording();
        }

        /// <summary>
        /// Closes the large webcam preview first. The state is set to Stopped before the window
        /// controller and the StopRecordingEvent subscribers run, so they see Stopped.
        /// </summary>
        private void StopRecording()
        {
            CloseWebcamPreviewWindow();
            _recorderGate.StopRecording();
            RecordingState = RecordingState.Stopped;
            _recordingWindowController.StopRecording();
            EventAggregator.GetEvent<StopRecordingEvent>().Publish();
            DurationVM.StopTimer();
        }

        /// <summary>
        /// Shows the Pause text only while Recording. Paused, WaitForCountDown and Stopped all show
        /// Resume.
        /// </summary>
        public string PauseButtonText
        {
            get
            {
                if (RecordingState == RecordingState.Recording)
                {
                    return Resources.IDS_Pause;
                }
                return Resources.IDS_Resume;
            }
        }

        /// <summary>
        /// Changes the state only when the gate accepts the pause. On refusal, a message is shown
        /// unless the gate reports an SDK error.
        /// </summary>
        private void PauseRecording()
        {
            if (_recorderGate.PauseRecording())
            {
                _pauseCursorPos = _mouseUtils.GetMousePosition();
                RecordingState = RecordingState.Paused;
            }
            else if (!_recorderGate.HasSDKError())
            {
                _recorderDialogDisplayer.ShowMessage(Resources.IDS_Error_Cannot_Pause_Recording,
                    MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Restores the cursor only when the option is on, the screen is being recorded and a
        /// position was captured. The saved position is then cleared, so it is used once.
        /// </summary>
        private void RestoreMousePositionIfNeeded()
        {
            if (_recorderOptions.Get<bool>(OptionIds.ShouldRestoreCursor).Value
                    && ScreenVM.RecordScreen
                    && _pauseCursorPos != _invalidCursorPos)
            {
                _mouseUtils.SetMousePosition(_pauseCursorPos);
                _pauseCursorPos = _invalidCursorPos;
            }
        }

        /// <summary>
        /// Also serves to leave WaitForCountDown. The cursor is restored before the gate resumes,
        /// even if the resume then fails, and a failure shows the same cannot-pause text as
        /// PauseRecording.
        /// </summary>
        private void ResumeRecording()
        {
            RestoreMousePositionIfNeeded();
            if (_recorderGate.ResumeRecording())
            {
                RecordingState = RecordingState.Recording;
            }
            else if (!_recorderGate.HasSDKError())
            {
                _recorderDialogDisplayer.ShowMessage(Resources.IDS_Error_Cannot_Pause_Recording,
                                                     MessageBoxImage.Hand);
            }
        }

        private void RestartRecording()
        {
            RestartRecording(false);
        }

        /// <summary>
        /// Pauses first unless already paused. shouldQuit picks the yes/no delete-and-quit prompt;
        /// otherwise the restart delete confirmation is shown. If confirmed, the recording is
        /// deleted and the method returns true. If declined, it resumes only when this call did the
        /// pausing, so a pause the user made stays in place.
        /// </summary>
        private bool RestartRecording(bool shouldQuit)
        {
            bool wasAlreadyPaused = RecordingState == RecordingState.Paused;
            if (!wasAlreadyPaused)
            {
                PauseRecording();
            }

            if (  shouldQuit
                  ? _recordingWindowDisplayer.ShowMessageWithChoice(Resources.IDS_DeleteRecordingAndQuit,
                                                                    Resources.IDS_Button_Yes,
                                                                    Resources.IDS_Button_No)
                  : (_recordingWindowDisplayer.ConfirmDeleteOnRestartRecording()
                       == DeleteConfirmChoice.Delete))
            {
                DeleteRecording();
                return true;
            }
            else if (!wasAlreadyPaused)
            {
                ResumeRecording();
            }

            return false;
        }

        /// <summary>
        /// Returns whether the window may close. When stopped, it closes without a prompt or a
        /// CloseRecorderEvent. Otherwise it closes only when the user confirms delete-and-quit,
        /// which also publishes CloseRecorderEvent; declining returns false.
        /// </summary>
        public bool HandleRecordingWindowClosing()
        {
            bool? shouldClose = null;
            if (RecordingState != RecordingState.Stopped)
            {
                shouldClose = RestartRecording(true);
            }

            if (shouldClose == true)
            {
                EventAggregator.GetEvent<CloseRecorderEvent>().Publish();
            }

            return shouldClose ?? true;
        }

        public bool CanRestartRecording()
        {
            return RecordingState != RecordingState.Stopped;
        }

        public ICommand RestartRecordingCommand
        {
            get
            {
                // Created on first access and cached. CanRestartRecording is its can-execute
                // check, so it is disabled while Stopped.
                return _restartRecordingCommand
                    ?? (_restartRecordingCommand = new RelayCommand(RestartRecording, CanRestartRecording));
            }
        }

        public ICommand ToggleLargeCameraPreviewCommand
        {
            get
            {
                return _toggleLargeCameraPreviewCommand
                    ?? (_toggleLargeCameraPreviewCommand = new RelayCommand(ToggleLargeWebcamPreview));
            }
        }

        public bool IsShowingLargeWebcamPreview
        {
            get => _isShowingLargeWebcamPreview;
            set => SetProperty(ref _isShowingLargeWebcamPreview, value);
        }

        public ICommand ShowOptionsDialogCommand { get; }

        private void ToggleLargeWebcamPreview()
        {
            if (IsShowingLargeWebcamPreview)
            {
                CloseWebcamPreviewWindow();
            }
            else
            {
                ShowWebcamPreviewWindow();
            }
        }

        private void ShowWebcamPreviewWindow()
        {
            _recordingWindowDisplayer.ShowWebcamPreviewWindow(this);
            IsShowingLargeWebcamPreview = true;
        }

        private void CloseWebcamPreviewWindow()
        {
            _recordingWindowDisplayer.CloseWebcamPreviewWindow();
            IsShowingLargeWebcamPreview = false;
        }

        /// <summary>
        /// WaitForCountDown matches no branch, so the toggle does nothing until the countdown
        /// completes.
        /// </summary>
        private async void ToggleRecordingState()
        {
            if (RecordingState == RecordingState.Stopped)
            {
                await StartRecordingAsync();
            }
            else if (RecordingState == RecordingState.Paused)
            {
                ResumeRecording();
            }
            else if (RecordingState == RecordingState.Recording)
            {
                PauseRecording();
            }
        }
    }
}
