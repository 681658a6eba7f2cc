/*
 * Binds one string option holding a folder path to the options dialog. Directory starts from the
 * model's value, and every real change is written straight back to the model. Browse opens the
 * folder picker at the current folder; a null or empty result leaves the folder unchanged.
 */
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Options;
using Prism.Commands;
using System;
using System.Windows.Input;

namespace CamtasiaRecorder.ViewModels
{
    public class FolderSelectionViewModel : RecorderOptionViewModel
    {
        private readonly RecorderOption<string> _model;

        private readonly IOptionsDialogFolderSelector _optionsDialogFolderSelector;

        private string _directory;
        public FolderSelectionViewModel(RecorderOption<string> model, string title, IOptionsDialogFolderSelector optionsDialogFolderSelector)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            Title = title ?? throw new ArgumentNullException(nameof(title));
            _optionsDialogFolderSelector = optionsDialogFolderSelector
                ?? throw new ArgumentNullException(nameof(optionsDialogFolderSelector));
            Directory = _model.Value;

            BrowseFolderCommand = new DelegateCommand(BrowseFolder);
        }

        public string Directory
        {
            get => _directory;
            private set
            {
                // SetProperty returns false for an equal value, so the model is written only on a
                // real change.
                if (SetProperty(ref _directory, value))
                {
                    _model.Value = Directory;
                }
            }
        }

        public ICommand BrowseFolderCommand { get; }

        private void BrowseFolder()
        {
            var folder = _optionsDialogFolderSelector.BrowseFolder(Directory);
            // An empty or null result, as when the picker is cancelled, keeps the current folder.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory = folder;
            }
        }
    }
}
