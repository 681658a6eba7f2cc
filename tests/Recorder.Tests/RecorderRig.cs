/*
 * Builds the recorder window's view model from its real view models and controllers, over
 * NSubstitute fakes and two dictionaries that stand in for the registry. Options go through
 * InMemoryRegistryManager and StoredOptions, while RecorderConfig and CrashRecovery share one
 * StreamRig registry over RegistryKeys. The constructor loads the options first and only then sets
 * the test defaults, so stored values can't override them. Tests then change options with Set,
 * drive the view model through Toggle and Stop as the hotkeys do, and read RecoveryLocation and
 * the fakes to see what happened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Threading;
using CamtasiaRecorder;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.RecordingUI;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.SystemAudio;
using EditionConstantsCS;
using NSubstitute;
using Prism.Events;
using Prism.Services.Dialogs;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using WPFRecorderInteropTypes;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Logging;
using WPFSharedFiles.Registry;

namespace Recorder.Tests
{
    /// <summary>
    /// The recorder window's view model joined as the program joins it, over fakes of the
    /// Windows-only parts; the options start at their defaults, without a countdown or masking.
    /// </summary>
    public class RecorderRig
    {
        public readonly IRecorderGate Gate = Substitute.For<IRecorderGate>();
        /// <summary>
        /// A real aggregator, so events published by one view model reach the others; tests
        /// subscribe to this same instance to observe them.
        /// </summary>
        public readonly EventAggregator Events = new EventAggregator();
        /// <summary>
        /// Shared by every view model and both options repositories, so Set changes what all of
        /// them read.
        /// </summary>
        public readonly RecorderOptions Options = new RecorderOptions();
        /// <summary>
        /// Real commands handed to the view model; Toggle and Stop execute them.
        /// </summary>
        public readonly RecorderCommands Commands = new RecorderCommands();
        public readonly IRecorderDialogDisplayer Dialogs = Substitute.For<IRecorderDialogDisplayer>();
        public readonly IRecordingWindowDisplayer Windows = Substitute.For<IRecordingWindowDisplayer>();
        public readonly IDirectory Directory = Substitute.For<IDirectory>();
        public readonly IFile File = Substitute.For<IFile>();
        public readonly ISaveFileDialogWrapper SaveDialog = Substitute.For<ISaveFileDialogWrapper>();
        public readonly IProcessWrapper Process = Substitute.For<IProcessWrapper>();
        public readonly IErrorLogger Logger = Substitute.For<IErrorLogger>();
        public readonly IDialogService DialogService = Substitute.For<IDialogService>();
        public readonly IMouseUtils Mouse = Substitute.For<IMouseUtils>();
        /// <summary>
        /// The timer factory returns this one timer for every Create call, so the duration
        /// display's timer is this instance.
        /// </summary>
        public readonly ITimerWrapper DurationTimer = Substitute.For<ITimerWrapper>();
        /// <summary>
        /// Key path to value name to value. It backs the StreamRig registry shared by Config and
        /// CrashRecovery, and RecoveryLocation reads it.
        /// </summary>
        public readonly Dictionary<string, Dictionary<string, object>> RegistryKeys = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Value name to value, read and written by InMemoryRegistryManager. The key path argument
        /// is ignored, so only the value name tells entries apart.
        /// </summary>
        public readonly Dictionary<string, object> StoredOptions = new Dictionary<string, object>();
        public readonly IRegistryManager RegistryManager;
        public readonly RecorderConfig Config;
        public readonly CrashRecovery CrashRecovery;
        public readonly RecorderWindowViewModel Vm;
        /// <summary>
        /// Fits inside the fake 1920 by 1080 screen: it reaches x 740 and y 580.
        /// </summary>
        public readonly Rectangle CaptureRect = new Rectangle(100, 100, 640, 480);
        public readonly string OutputFolder;
        public readonly string TempFolder;
        public readonly string TempFile;

        public RecorderRig()
        {
            // A new GUID per rig keeps each rig's paths apart from those of other rigs.
            var root = Path.Combine(Path.GetTempPath(), "rig-" + Guid.NewGuid());
            OutputFolder = Path.Combine(root, "out");
            // Sits under the temporary storage folder set to root below. The tests expect the
            // gate's output path and the crash recovery location to be this folder.
            TempFolder = Path.Combine(root, "trecRec");
            TempFile = Path.Combine(TempFolder, "cs_recording.trec");
            // NSubstitute returns false for Exists on every other path, so only the default output
            // folder counts as existing.
            Directory.Exists(OutputFolder).Returns(true);

            RegistryManager = InMemoryRegistryManager(StoredOptions);
            // StoredOptions is empty at this point, so every read falls back to the default the
            // repository passes in.
            new RegistryOptionsRepository(RegistryManager, Options, Logger).LoadOptions();
            // Without a countdown, Toggle starts recording at once; the countdown tests turn it
            // back on with Set.
            Set(OptionIds.ShowCountDown, false);
            // Masking reads Application.Current, whose type can't load off Windows.
            Set(OptionIds.UseWindowMask, false);
            Set(OptionIds.TemporaryStorageFolder, root);
            Set(OptionIds.DefaultOutputFolder, OutputFolder);

            // One registry for both Config and CrashRecovery, so the crash recovery location they
            // write lands in RegistryKeys.
            var registry = StreamRig.Registry(RegistryKeys);
            Config = new RecorderConfig(registry);
            // Screen recording on with a fixed rectangle, so a start sends CaptureRect to the gate
            // and the windows.
            Config.ScreenConfig.RecordScreen = true;
            Config.ScreenConfig.CaptureRect = CaptureRect;
            CrashRecovery = new CrashRecovery(registry, Directory, Gate);

            var screenInfo = Substitute.For<IScreenInfoProvider>();
            screenInfo.AllScreens.Returns(new List<Rectangle> { new Rectangle(0, 0, 1920, 1080) });
            screenInfo.VirtualScreen.Returns(new Rectangle(0, 0, 1920, 1080));
            var timers = Substitute.For<ITimerWrapperFactory>();
            // Any priority and any interval give DurationTimer.
            timers.Create(Arg.Any<DispatcherPriority>(), Arg.Any<TimeSpan>()).Returns(DurationTimer);
            var editorPath = Substitute.For<IEditorPathProvider>();
            editorPath.EditorExePath(Arg.Any<IRegistryKey>()).Returns("editor.exe");

            // The error handler and the preview controller are each shared by a child view model
            // and the window view model, as the program shares them.
            var sdkErrorHandler = new SDKErrorHandler(Dialogs);
            var preview = new CameraPreviewController(Gate);
            var screenVM = new ScreenViewModel(Gate, new ScreenSizesViewModel(screenInfo, Events), Events,
                Substitute.For<IRegionCustomSelector>(), Config, screenInfo);
            // Initialized before the window view model receives it.
            screenVM.Initialize();
            var uniqueNames = new UniqueNameCreator();
            // The same temp file object reaches both the window view model and the file manager,
            // and the name creator also goes to the file name picker.
            var tempTrecFile = new TempTrecFile(uniqueNames, Directory, Gate, Options);
            var editorLauncher = new EditorLauncher(editorPath, Process, Events, Options, Logger);
            // The view model's own repository writes to the same manager and Options, so anything
            // it saves shows up in StoredOptions.
            Vm = new RecorderWindowViewModel(
                new SystemAudioViewModel(Gate, Dialogs, Config, Events),
                new CameraViewModel(Gate, preview, Events, Config, Options, sdkErrorHandler),
                new MicrophoneViewModel(Gate, Dialogs, Config, Events),
                screenVM, Dialogs, Windows, tempTrecFile,
                new DurationDisplayViewModel(Gate, timers), Gate, preview, Events, sdkErrorHandler,
                new RecordingWindowController(Gate, Windows, Config, Options, Events),
                Config, CrashRecovery, Commands, DialogService,
                new RegistryOptionsRepository(RegistryManager, Options, Logger), Options, Mouse,
                new RecordingFileManager(File, CrashRecovery, editorLauncher, tempTrecFile),
                new RecorderFileNameRulePicker(uniqueNames, SaveDialog, Options,
                    Substitute.For<IApplicationMainWindowWrapper>(), Dialogs, Directory));
        }

        /// <summary>
        /// Null when either the key or the value is missing. After a deletion the tests expect an
        /// empty string instead.
        /// </summary>
        public string RecoveryLocation =>
            (string)RegistryKeys.GetValueOrDefault(RegistryKeyPathProvider.RecorderRegKeyPath)?.GetValueOrDefault("CrashRecoveryLocation");

        public void Set<T>(string id, T value)
        {
            // Sets the live option object, so the change reaches the view models with no reload.
            Options.Get<T>(id).Value = value;
        }

        /// <summary>
        /// Presses record, pause or resume, as the hotkey does.
        /// </summary>
        public void Toggle()
        {
            Commands.ToggleRecordingStateCommand.Execute(null);
        }

        public void Stop()
        {
            Commands.StopRecordingCommand.Execute(null);
        }

        /// <summary>
        /// Keeps values as the registry does: an int as a number, anything else as its text.
        /// </summary>
        public static IRegistryManager InMemoryRegistryManager(Dictionary<string, object> values)
        {
            var manager = Substitute.For<IRegistryManager>();
            // An int read gives the stored value only if it is an int; a missing value or a
            // non-int gives the caller's default. For example, a stored "50" read as an int gives
            // the default, not 50.
            manager.ReadCurrentUserKey(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<int>())
                .Returns(c => values.TryGetValue(c.ArgAt<string>(1), out var v) && v is int i ? i : c.ArgAt<int>(2));
            // A string read turns any stored value into text, so a stored 50 is read back as "50".
            manager.ReadCurrentUserKey(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<string>())
                .Returns(c => values.TryGetValue(c.ArgAt<string>(1), out var v) ? v.ToString() : c.ArgAt<string>(2));
            // An object read returns the stored value unchanged.
            manager.ReadCurrentUserKey(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<object>())
                .Returns(c => values.TryGetValue(c.ArgAt<string>(1), out var v) ? v : c.ArgAt<object>(2));
            // A write keeps an int as an int and stores anything else as its ToString text, so a
            // bool true is later read back as "True".
            manager.When(m => m.WriteCurrentUserKey(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<object>()))
                .Do(c => values[c.ArgAt<string>(1)] = c.ArgAt<object>(2) is int i ? i : c.ArgAt<object>(2).ToString());
            return manager;
        }
    }
}
