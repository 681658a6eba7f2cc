/*
 * Backs the options dialog shown through Prism's dialog service. On open, it reads the
 * RecorderOptions and camera name from the parameters, builds the tabs through the factory and
 * unregisters the hotkeys. OK registers the hotkeys again from the edited options and returns
 * those options with ButtonResult.OK. Any other close restores the hotkeys. _isOK carries the OK
 * choice from OnOK to OnDialogClosed, which runs after the dialog closes. CanCloseDialog always
 * allows closing.
 */
using CamtasiaRecorder.Core;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;

namespace CamtasiaRecorder.ViewModels
{
    public class OptionsDialogViewModel : BindableBase, IDialogAware
    {
        private readonly IOptionsViewModelFactory _optionsViewModelFactory;
        private readonly IHotKeyDialogHelper _hotKeyDialogHelper;
        private RecorderOptions _options;
        private bool _isOK;

        public DelegateCommand OKCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public string Title { get { return Resources.IDS_Preferences; } }

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// Cancel, Esc and the window's close box all end here without OK, and get the hotkeys in
        /// force at open back.
        /// </summary>
        public void OnDialogClosed()
        {
            if (!_isOK)
            {
                _hotKeyDialogHelper.RestoreHotKeysOnDialogCancel();
            }
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            _options = parameters.GetValue<RecorderOptions>(RecorderDialogNames.RecorderOptionsDialogParameters);

            string cameraDisplayName = parameters.GetValue<string>(RecorderDialogNames.RecorderOptionsDialogParameterCameraName);
            var tabs = _optionsViewModelFactory.CreateTabViewModels(_options, cameraDisplayName);

            _hotKeyDialogHelper.UnregisterHotKeysOnDialogOpen(_options);

            // Appends the factory's tabs in the order the factory returns them.
            foreach (var tab in tabs)
            {
                Tabs.Add(tab);
            }
        }

        public ObservableCollection<OptionsDialogTabViewModel> Tabs { get; } = new ObservableCollection<OptionsDialogTabViewModel>();

        public OptionsDialogViewModel(IOptionsViewModelFactory optionsViewModelFactory, IHotKeyDialogHelper hotKeyDialogHelper)
        {
            OKCommand = new DelegateCommand(OnOK);
            CancelCommand = new DelegateCommand(OnCancel);
            _optionsViewModelFactory = optionsViewModelFactory ?? throw new ArgumentNullException(nameof(optionsViewModelFactory));
            _hotKeyDialogHelper = hotKeyDialogHelper ?? throw new ArgumentNullException(nameof(hotKeyDialogHelper));
        }

        private void OnOK()
        {
            _hotKeyDialogHelper.RegisterHotKeysOnDialogOK(_options);
            // Set before RequestClose, because closing runs OnDialogClosed, which must see it to
            // skip the hotkey restore.
            _isOK = true;

            var parameters = new DialogParameters()
            {
                { RecorderDialogNames.RecorderOptionsDialogParameters, _options }
            };
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }

        private void OnCancel()
        {
            // Cancel returns no parameters; ShowOptionsDialog reads parameters only on OK.
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }
    }
}
