/*
 * Builds the options dialog's four tabs from one shared RecorderOptions instance: general, files,
 * inputs and shortcuts. Each tab is a titled OptionsDialogTabViewModel whose SubOptions list holds
 * section view models. Sections receive either the whole options collection or a single typed
 * option fetched with Get<T>. They also receive the services injected here: the folder selector,
 * the recorder gate, the hot-key registrar, the camera format provider or the URL launcher. The
 * inputs tab chooses between a camera section and a placeholder, depending on whether the named
 * camera reports any formats.
 */
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Options
{
    public class OptionsViewModelFactory : IOptionsViewModelFactory
    {
        private readonly IOptionsDialogFolderSelector _optionsDialogFolderSelector;
        private readonly IRecorderGate _recorderGate;
        private readonly IHotKeyRegistrar _hotKeyRegistrar;
        private readonly ICameraFormatProvider _cameraFormatProvider;
        private readonly IRecorderUrlLauncherGate _recorderUrlLauncherGate;

        public OptionsViewModelFactory(IOptionsDialogFolderSelector optionsDialogFolderSelector,
            IRecorderGate recorderGate,
            IHotKeyRegistrar hotKeyRegistrar,
            ICameraFormatProvider cameraFormatProvider,
            IRecorderUrlLauncherGate recorderUrlLauncherGate)
        {
            _optionsDialogFolderSelector = optionsDialogFolderSelector ?? throw new ArgumentNullException(nameof(optionsDialogFolderSelector));
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _hotKeyRegistrar = hotKeyRegistrar ?? throw new ArgumentNullException(nameof(hotKeyRegistrar));
            _cameraFormatProvider = cameraFormatProvider ?? throw new ArgumentNullException(nameof(cameraFormatProvider));
            _recorderUrlLauncherGate = recorderUrlLauncherGate ?? throw new ArgumentNullException(nameof(recorderUrlLauncherGate));
        }

        /// <summary>
        /// The list order is the tab order. Every call builds new view models bound to the options
        /// passed in, so two calls do not share section state.
        /// </summary>
        public IEnumerable<OptionsDialogTabViewModel> CreateTabViewModels(RecorderOptions options, string cameraName)
        {
            return new List<OptionsDialogTabViewModel>()
            {
                CreateGeneralTab(options, _recorderGate),
                CreateFilesTab(options),
                CreateInputsTab(options, cameraName),
                CreateShortcutsTab(options)
            };
        }

        private OptionsDialogTabViewModel CreateFilesTab(RecorderOptions options)
        {
            var filesTab = new OptionsDialogTabViewModel
            {
                Title = Resources.IDS_Recorder_Options_Dialog_Files_Tab_Header
            };

            // Get<T> throws ArgumentException for an unknown id and InvalidCastException when T
            // differs from the type declared for that id in RecorderOptions. Here that type is
            // RecordingSavePreference, and both folder options below are strings.
            var savePreferenceOption = new RecordingSavePreferenceViewModel(options.Get<RecordingSavePreference>(OptionIds.RecordingSavePreference));
            filesTab.SubOptions.Add(savePreferenceOption);

            // Both folder sections use the same selector instance and differ only in the option
            // they edit and their header text.
            var defaultOutputFolderOption = new FolderSelectionViewModel(options.Get<string>(OptionIds.DefaultOutputFolder),
                Resources.IDS_Recorder_Options_Default_Output_Folder_Header,
                _optionsDialogFolderSelector);
            filesTab.SubOptions.Add(defaultOutputFolderOption);

            var temporaryStorageFolderOption = new FolderSelectionViewModel(options.Get<string>(OptionIds.TemporaryStorageFolder),
                Resources.IDS_Recorder_Options_Temporary_Storage_Folder_Header,
                _optionsDialogFolderSelector);

            filesTab.SubOptions.Add(temporaryStorageFolderOption);

            return filesTab;
        }

        /// <summary>
        /// The parameter named _recorderGate hides the field of the same name. CreateTabViewModels
        /// passes that field, so both refer to the same gate.
        /// </summary>
        private OptionsDialogTabViewModel CreateGeneralTab(RecorderOptions options, IRecorderGate _recorderGate)
        {
            var generalTab = new OptionsDialogTabViewModel
            {
                Title = Resources.IDS_Recorder_Options_Dialog_General_Tab_Header
            };

            // The workflow section gets the whole options collection plus the gate, not a single
            // option.
            var workflowOption = new RecorderOptionWorkflowViewModel(options, _recorderGate, Resources.IDS_Recorder_Options_Dialog_General_Tab_Workflow);
            generalTab.SubOptions.Add(workflowOption);

            return generalTab;
        }

        private OptionsDialogTabViewModel CreateShortcutsTab(RecorderOptions options)
        {
            var shortcutTab = new OptionsDialogTabViewModel
            {
                Title = Resources.IDS_Recorder_Options_Dialog_Shortcuts_Tab_Header
            };

            // The shortcuts section receives the whole options collection together with the
            // hot-key registrar.
            var shortcutSection = new RecorderOptionShortcutsViewModel(options,
                Resources.IDS_Recorder_Options_Dialog_Shortcuts_Section_Header,
                _hotKeyRegistrar);
            shortcutTab.SubOptions.Add(shortcutSection);

            return shortcutTab;
        }

        private OptionsDialogTabViewModel CreateInputsTab(RecorderOptions options, string cameraName)
        {
            var inputsTab = new OptionsDialogTabViewModel
            {
                Title = Resources.IDS_Recorder_Options_Dialog_Inputs_Tab_Header
            };

            var screenSection = new RecorderOptionScreenViewModel(options, Resources.IDS_Recorder_Options_Dialog_Inputs_Tab_Screen, _recorderUrlLauncherGate);
            inputsTab.SubOptions.Add(screenSection);

            // The camera section is used only when a name is given and the provider returns at
            // least one format. A null or empty name short-circuits before the provider is called.
            // A named camera with zero formats also gets the placeholder.
            if (false == String.IsNullOrEmpty(cameraName) && _cameraFormatProvider.RetrieveCameraFormats(cameraName).Any())
            {
                var cameraSection = new RecorderOptionCameraViewModel(options, Resources.IDS_Recorder_Options_Dialog_Inputs_Tab_Camera,
                    _cameraFormatProvider, cameraName);
                inputsTab.SubOptions.Add(cameraSection);
            }
            else
            {
                // The placeholder section takes only the header and is not bound to any option.
                var noCameraSection = new RecorderOptionNoCameraViewModel(Resources.IDS_Recorder_Options_Dialog_Inputs_Tab_Camera);
                inputsTab.SubOptions.Add(noCameraSection);
            }


            return inputsTab;
        }
    }
}
