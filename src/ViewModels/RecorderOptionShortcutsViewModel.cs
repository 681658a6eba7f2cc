/*
 * Backs the shortcuts options page with two rows, record/pause/resume and stop, each validated
 * through ValidateShortcut whenever its combination changes. Validation rejects a combination
 * already used by the other row, then probes the OS hotkey registrar by registering and at once
 * unregistering it. Only a combination that passes both checks is stored in the options. Each
 * outcome fills or clears the shared ErrorVM shown on the page. Restoring defaults just assigns
 * each row its option's default, which runs the same validation.
 */
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Options;
using WPFSharedFiles.Shortcuts;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using CamtasiaRecorder.Properties;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderOptionShortcutsViewModel : RecorderOptionViewModel
    {
        private readonly RecorderOptions _options;
        private readonly IHotKeyRegistrar _hotKeyRegistrar;

        public List<RecorderShortcutViewModel> Shortcuts { get; }
        public DelegateCommand RestoreDefaultShortcutsCommand { get; }
        public ShortcutValidationErrorViewModel ErrorVM { get; }

        public RecorderOptionShortcutsViewModel(RecorderOptions options, string title, IHotKeyRegistrar hotKeyRegistrar)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _hotKeyRegistrar = hotKeyRegistrar ?? throw new ArgumentNullException(nameof(hotKeyRegistrar));

            Title = title ?? throw new ArgumentNullException(nameof(title));

            RestoreDefaultShortcutsCommand = new DelegateCommand(RestoreDefaultShortcuts);
            ErrorVM = new ShortcutValidationErrorViewModel();

            var recordPauseResumeShortcut = options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value;
            var stopShortcut = options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;

            // The order here is relied on by RestoreDefaultShortcuts, which addresses the rows by
            // index 0 and 1.
            Shortcuts = new List<RecorderShortcutViewModel>
            {
                new RecorderShortcutViewModel(Resources.IDS_Shortcut_RecordPauseResume, recordPauseResumeShortcut,
                                              OptionIds.RecordPauseResumeShortcut, ValidateShortcut),
                new RecorderShortcutViewModel(Resources.IDS_Shortcut_Stop, stopShortcut, 
                                              OptionIds.StopShortcut, ValidateShortcut)
            };
        }

        /// <summary>
        /// A successful registration is released at once, so the probe leaves no hotkey registered;
        /// a null handler is passed because nothing should fire during the probe.
        /// </summary>
        private bool CanRegisterHotKey(ShortcutCombination shortcutCombination)
        {
            if (_hotKeyRegistrar.RegisterHotKey(shortcutCombination.Key, shortcutCombination.Modifiers, null))
            {
                _hotKeyRegistrar.UnregisterHotKey(shortcutCombination.Key, shortcutCombination.Modifiers);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs from a row's setter, after construction has assigned Shortcuts; the bool it returns
        /// becomes that row's HasError.
        /// </summary>
        private bool ValidateShortcut(ShortcutCombination shortcutCombination, string shortcutId)
        {
            // Compares against rows other than the one being edited, identified by option id, so a
            // row never conflicts with itself.
            var conflictShortcut = Shortcuts.FirstOrDefault(s => s.ShortcutCombination == shortcutCombination && s.ShortcutId != shortcutId);

            if (conflictShortcut != null)
            {
                ErrorVM.ErrorMessage = Resources.IDS_Error_Shortcut_Conflict;
                ErrorVM.KeyString = ShortcutHelper.KeystrokeToString(shortcutCombination.Key, shortcutCombination.Modifiers);
                ErrorVM.CommandName = conflictShortcut.Name;
                ErrorVM.ShowError = true;
               
                return false;
            }

            // Checked only after the conflict test, so a duplicate reports the conflict message
            // and the other command's name rather than a registration failure.
            if (!CanRegisterHotKey(shortcutCombination))
            {
                ErrorVM.ErrorMessage = Resources.IDS_Error_Shortcut_Register_Failed;
                ErrorVM.KeyString = ShortcutHelper.KeystrokeToString(shortcutCombination.Key, shortcutCombination.Modifiers);
                ErrorVM.CommandName = String.Empty;
                ErrorVM.ShowError = true;

                return false;
            }

            // When validation fails, the option keeps its previous value while the row shows the
            // rejected combination marked with an error.
            _options.Get<ShortcutCombination>(shortcutId).Value = shortcutCombination;
            ErrorVM.ErrorMessage = String.Empty;
            ErrorVM.KeyString = String.Empty;
            ErrorVM.CommandName = String.Empty;
            ErrorVM.ShowError = false;

            return true;
        }

        /// <summary>
        /// Each assignment goes through the row setter, so a row that already holds its default is
        /// neither revalidated nor rewritten.
        /// </summary>
        private void RestoreDefaultShortcuts()
        {
            Shortcuts[0].ShortcutCombination = _options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).DefaultValue;
            Shortcuts[1].ShortcutCombination = _options.Get<ShortcutCombination>(OptionIds.StopShortcut).DefaultValue;
        }
    }
}
