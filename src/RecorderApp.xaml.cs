using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.SingleInstance;
using CamtasiaRecorder.SystemAudio;
using EditionConstantsCS;
using FeatureSwitching;
using FeatureSwitchInterop;
using Prism.Ioc;
using Prism.Unity;
using WPFFeatureSwitching;
using WPFRecorderInteropTypes;
using WPFSharedFiles.Shortcuts;
using WPFSharedFiles.SingleInstance;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.CommandLine;
using CamtasiaRecorder.Core;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.RecordingUI;
using CamtasiaRecorder.ViewModels;
using CamtasiaRecorder.Views;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using WPFSharedFiles;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Logging;
using WPFSharedFiles.Registry;

namespace CamtasiaRecorder
{
    /// <summary>
    /// This is the application.
    /// 
    /// It manages the application's startup and shutdown behavior. 
    /// It also serves as the top parent of everything inside the application.
    /// </summary>
    public partial class RecorderApp : PrismApplication
    {
        private static readonly RecorderSingleInstance _singleInstance = new RecorderSingleInstance();

        /// <summary>
        /// Called on application startup.  This is called before any other window or logic is loaded,
        /// so this is the best place to do things mean to occur once per application.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            CultureLoader.InitializeUICulture();
            // Runs before feature switches and the container exist, so a second instance can exit
            // without building them.
            _singleInstance.EnsureIsFirstInstanceOrExit(e.Args);

            // The static switch must be set before InitializeFeatureSwitches and base.OnStartup,
            // because both may query FeatureSwitch during startup.
            var manager = new CamtasiaFeatureManager(new FeatureSwitchInteropManager(NeverTranslateNS.NeverTranslateClass.NeverTranslate("CamtasiaV21.0")));
            FeatureSwitch.CamtasiaFeatureManager = manager;
            FeatureSwitchInitializer.InitializeFeatureSwitches(manager);

            // Prism builds the container and calls CreateShell and OnInitialized from here, so
            // everything above is ready before any registration.
            base.OnStartup(e);
        }

        /// <summary>
        /// Creates the Shell - the main window.
        /// This is called after the Container has been configured, and so is the right
        /// place to resolve dependencies, as opposed to at the constructor.
        /// </summary>
        protected override Window CreateShell()
        {
            RecorderWindow window = Container.Resolve<RecorderWindow>();
            // The window handle does not exist until SourceInitialized, so hotkey registration
            // waits for that event instead of running here.
            window.SourceInitialized += Window_SourceInitialized;
            return window;
        }

        /// <summary>
        /// The composition root: maps every interface a resolved constructor takes to its class.
        /// Whatever holds state that several parts share is registered as one instance.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // System and shared library services.
            containerRegistry.Register<IRegistry, RegistryWrap>();
            containerRegistry.Register<IFile, FileWrap>();
            containerRegistry.Register<IDirectory, DirectoryWrap>();
            containerRegistry.Register<IRegistryManager, RegistryManager>();
            containerRegistry.Register<IErrorLogger, ErrorLogger>();
            containerRegistry.Register<IUniqueNameCreator, UniqueNameCreator>();
            containerRegistry.Register<IProcessWrapper, ProcessWrapper>();
            containerRegistry.Register<ITimerWrapperFactory, TimerWrapperFactory>();
            containerRegistry.Register<ISaveFileDialogWrapper, SaveFileDialogWrapper>();
            containerRegistry.Register<IApplicationMainWindowWrapper, ApplicationMainWindowWrapper>();
            containerRegistry.Register<IMutexNameProvider, RecorderMutexNameProvider>();
            containerRegistry.Register<ISingleInstanceDialogDisplayer, RecorderSingleInstanceDialogDisplayer>();
            containerRegistry.Register<ICommandLineArgHandler, RecorderCommandLineHandler>();
            containerRegistry.RegisterSingleton<FirstInstance>();

            // The capture engine and the recorder's shared state.
            containerRegistry.RegisterSingleton<IRecorderGate, RecorderGate>();
            containerRegistry.Register<IRecorderUrlLauncherGate, RecorderUrlLauncherGate>();
            containerRegistry.RegisterSingleton<IRecorderConfig, RecorderConfig>();
            containerRegistry.RegisterSingleton<RecorderOptions>();
            containerRegistry.Register<IOptionsRepository, RegistryOptionsRepository>();
            containerRegistry.RegisterSingleton<IRecorderCommands, RecorderCommands>();
            containerRegistry.Register<IRecorderDialogDisplayer, RecorderDialogDisplayer>();
            containerRegistry.RegisterSingleton<SDKErrorHandler>();

            // Hotkeys.
            containerRegistry.Register<IHotKeySystemWrapper, HotKeySystemWrapper>();
            containerRegistry.RegisterSingleton<IHotKeyRegistrar, HotKeyRegistrar>();
            containerRegistry.RegisterSingleton<IHotKeyBroker, HotKeyBroker>();
            containerRegistry.Register<IHotKeyDialogHelper, HotKeyDialogHelper>();

            // Files, saving and crash recovery; CrashRecovery serves both of its interfaces.
            containerRegistry.RegisterSingleton<CrashRecovery>();
            containerRegistry.Register<ICrashRecovery, CrashRecovery>();
            containerRegistry.Register<ICrashRecoveryState, CrashRecovery>();
            containerRegistry.RegisterSingleton<ITempTrecFile, TempTrecFile>();
            containerRegistry.Register<IRecordingFileManager, RecordingFileManager>();
            containerRegistry.Register<IRecorderFileNameRulePicker, RecorderFileNameRulePicker>();
            containerRegistry.Register<IEditorLauncher, EditorLauncher>();
            containerRegistry.Register<IEditorPathProvider, EditorPathProvider>();

            // The streams and the screen region.
            containerRegistry.RegisterSingleton<ScreenViewModel>();
            containerRegistry.RegisterSingleton<CameraViewModel>();
            containerRegistry.RegisterSingleton<MicrophoneViewModel>();
            containerRegistry.RegisterSingleton<SystemAudioViewModel>();
            containerRegistry.RegisterSingleton<ScreenSizesViewModel>();
            containerRegistry.RegisterSingleton<CameraPreviewController>();
            containerRegistry.Register<ICameraFormatProvider, CameraFormatProvider>();
            containerRegistry.RegisterSingleton<IScreenInfoProvider, ScreenInfoProvider>();
            containerRegistry.Register<IRegionCustomSelector, RegionCustomSelector>();
            containerRegistry.Register<IMouseUtils, MouseUtils>();
            containerRegistry.RegisterSingleton<RegionSelectionWindow>();

            // The main window and the windows shown while recording.
            containerRegistry.RegisterSingleton<RecorderWindowViewModel>();
            containerRegistry.RegisterSingleton<DurationDisplayViewModel>();
            containerRegistry.Register<IRecordingWindowController, RecordingWindowController>();
            containerRegistry.RegisterSingleton<IRecordingWindowDisplayer, RecordingWindowDisplayer>();
            containerRegistry.Register<IWindowFactory, WindowFactory>();
            containerRegistry.RegisterInstance<RecorderWindowCreatorFunc>(type => (Window)Container.Resolve(type));

            // The options dialog.
            containerRegistry.Register<IOptionsViewModelFactory, OptionsViewModelFactory>();
            containerRegistry.Register<IOptionsDialogFolderSelector, OptionsDialogFolderSelector>();
            containerRegistry.RegisterDialog<OptionsDialogView, OptionsDialogViewModel>(RecorderDialogNames.OptionsDialog);
        }

        /// <summary>
        /// Special logic to handle message windows.  Hot keys registered in this are registered with the main window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr hotKeyWindowHandle = new WindowInteropHelper((Window)sender).Handle;

            // The registrar needs the handle before any RegisterHotKey call, since hotkey messages
            // are delivered to this window.
            IHotKeyRegistrar registrar = Container.Resolve<IHotKeyRegistrar>();
            registrar.SetWindowHandle(hotKeyWindowHandle);

            RecorderOptions options = Container.Resolve<RecorderOptions>();

            // Shortcuts come from options at registration time; changing them later is not
            // reflected by this handler.
            ShortcutCombination recordShortcut = options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value;
            ShortcutCombination stopShortcut = options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;

            IRecorderCommands recorderCommands = Container.Resolve<IRecorderCommands>();

            IHotKeyBroker hotKeyBroker = Container.Resolve<IHotKeyBroker>();

            // Both hotkeys bind to composite commands, so whatever registers into them later still
            // receives the key press.
            hotKeyBroker.RegisterHotKey(recordShortcut.Key, recordShortcut.Modifiers, recorderCommands.ToggleRecordingStateCommand, CamtasiaRecorder.Properties.Resources.IDS_Shortcut_RecordPauseResume);
            hotKeyBroker.RegisterHotKey(stopShortcut.Key, stopShortcut.Modifiers, recorderCommands.StopRecordingCommand, CamtasiaRecorder.Properties.Resources.IDS_Shortcut_Stop);
        }

        /// <summary>
        ///  Called after the Container has been set and the shell created
        /// This is a good place to initialize services and values, and to do anything that needs to happen
        /// before the shell is displayed.
        /// </summary>
        protected override void OnInitialized()
        {
            // Started first so a later instance's arguments are not missed while the rest of
            // initialization runs.
            Container.Resolve<FirstInstance>().ListenForOtherInstances();

            var recorderConfig = Container.Resolve<IRecorderConfig>();
            // Config is loaded before options and the gate, which may read it.
            recorderConfig.Load();

            IOptionsRepository options = Container.Resolve<IOptionsRepository>();
            options.LoadOptions();

            // Essential to have the Recorder and C++ sides talk to each other.
            // It is up to the client to Initialize the RecorderGate before ever calling any methods in it
            IRecorderGate recorderGate = Container.Resolve<IRecorderGate>();

            // We need the CamtasiaRecorder's handle to be able to use the PowerPoint plugins...
            IntPtr recorderHandle = Marshal.GetHINSTANCE(typeof(RecorderWindow).Module);

            // Must come before the view models below, which subscribe to gate events, and before
            // crash recovery.
            recorderGate.Initialize(recorderHandle);

            // This needs to be initialized after RecorderGate is initialized, to listen to its events
            Container.Resolve<MicrophoneViewModel>().Initialize();

            // This needs to be initialized after RecorderGate is initialized, to listen to its events
            Container.Resolve<SystemAudioViewModel>().Initialize();

            // This needs to be initialized after RecorderGate is initialized, to listen to its events
            Container.Resolve<CameraViewModel>().Initialize();

            // This needs to be initialized after RecorderGate is initialized, to listen to its events
            Container.Resolve<ScreenViewModel>().Initialize();

            var crashRecoveryManager = Container.Resolve<CrashRecoveryManager>();
            // Runs last so recovery can use the fully initialized gate and sources.
            crashRecoveryManager.Recover();

            base.OnInitialized();
        }

        /// <summary>
        /// This is the last chance to save anything before the application closes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            var recorderConfig = Container.Resolve<IRecorderConfig>();
            // Config is saved before the container is disposed, because it is resolved from that
            // container.
            recorderConfig.Save();

            _singleInstance?.Dispose();

            // Disposing the container disposes singletons it owns, so nothing may be resolved
            // after this.
            Container?.GetContainer()?.Dispose();

            base.OnExit(e);
        }
    }
}
