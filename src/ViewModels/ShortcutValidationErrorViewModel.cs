/*
 * Holds what the shortcuts page shows after validating a shortcut: whether an error is visible,
 * its message, the key text and the clashing command's name. Each property raises change
 * notification. The owning page sets all four together on every validation; the strings stay null
 * until the first validation.
 */
using CamtasiaRecorder.Properties;
using Prism.Mvvm;

namespace CamtasiaRecorder.ViewModels
{
    public class ShortcutValidationErrorViewModel : BindableBase
    {
        private bool _showError;
        private string _errorMessage;
        private string _keyString;
        private string _commandName;

        public bool ShowError
        {
            get => _showError;
            set => SetProperty(ref _showError, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public string KeyString
        {
            get => _keyString;
            set => SetProperty(ref _keyString, value);
        }

        public string CommandName
        {
            get => _commandName;
            set => SetProperty(ref _commandName, value);
        }

        public ShortcutValidationErrorViewModel()
        {
        }
    }
}
