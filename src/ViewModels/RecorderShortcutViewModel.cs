/*
 * Models one editable shortcut row: its current key combination, the combination it started with,
 * and a validation callback supplied by the owning page. Every change to ShortcutCombination
 * raises notifications for the derived display properties. It then runs the callback with the
 * row's option id and sets HasError to the negated result. Delete and revert both go through that
 * setter, so they are validated like typed input. The starting value set in the constructor is not
 * validated.
 */
using System;
using CamtasiaRecorder.HotKeys;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderShortcutViewModel : BindableBase, IShortcut
    {
        private ValidationCallback _validationCallback;
        private string _name;
        /// <summary>
        /// Captured once at construction and never updated, so revert always returns to the value
        /// the page opened with, even after a successful save.
        /// </summary>
        private ShortcutCombination _revertedShortcutCombination;
        private ShortcutCombination _shortcutCombination;
        private bool _hasError;
        private ShortcutInputStatus _shortcutInputStatus;

        public RecorderShortcutViewModel(string name, 
                                    ShortcutCombination shortcutCombination,
                                    string shortcutId, 
                                    ValidationCallback validationCallback)
        {
            _name = name;
            // Required because every combination change invokes it.
            _validationCallback = validationCallback ?? throw new ArgumentNullException(nameof(validationCallback));
            _shortcutCombination = shortcutCombination;
            _revertedShortcutCombination = shortcutCombination;
            ShortcutId = shortcutId;

            RevertShortcutCommand = new DelegateCommand(OnRevertShortcut);
            DeleteShortcutCommand = new DelegateCommand(OnDeleteShortcut);
        }

        public string ShortcutId { get; }

        public string Name
        {
            get => _name; 
            set => SetProperty(ref _name, value);
        }

        public DelegateCommand DeleteShortcutCommand { get; }

        private void OnDeleteShortcut()
        {
            ShortcutCombination = ShortcutCombination.EmptyShortcut;
        }

        /// <summary>
        /// Uses Equals against the starting combination.
        /// </summary>
        public bool Revertable => !_revertedShortcutCombination.Equals(ShortcutCombination);

        public DelegateCommand RevertShortcutCommand { get; }

        private void OnRevertShortcut()
        {
            ShortcutCombination = _revertedShortcutCombination;
        }

        public ShortcutCombination ShortcutCombination
        {
            get => _shortcutCombination;
            set
            {
                // The derived properties are recomputed from ShortcutCombination, so they need
                // explicit notifications.
                if (SetProperty(ref _shortcutCombination, value))
                {
                    RaisePropertyChanged(nameof(DisplayString));
                    RaisePropertyChanged(nameof(IsUnsetShortcut));
                    RaisePropertyChanged(nameof(Revertable));

                    // The callback may also store the option and update the page's error panel, so
                    // its side effects run on every real change.
                    HasError =  !_validationCallback(value, ShortcutId);
                }
            }
        }

        public bool HasError
        {
            get => _hasError;
            set=> SetProperty(ref _hasError, value);
        }

        /// <summary>
        /// Compared with ==, while Revertable uses Equals.
        /// </summary>
        public bool IsUnsetShortcut => ShortcutCombination == ShortcutCombination.EmptyShortcut;

        public ShortcutInputStatus ShortcutInputStatus
        {
            get => _shortcutInputStatus;
            set => SetProperty(ref _shortcutInputStatus, value);
        }

        public string DisplayString => ShortcutHelper.KeystrokeToString(ShortcutCombination.Key, ShortcutCombination.Modifiers);
        public Key Key => ShortcutCombination.Key;
        public ModifierKeys Modifiers => ShortcutCombination.Modifiers;
    }
}
