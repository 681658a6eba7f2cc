/*
 * Keeps the global record and stop hotkeys consistent while the options dialog edits them. Opening
 * the dialog takes a snapshot of the current shortcuts and unregisters them. OK registers whatever
 * shortcuts the options now hold, and Cancel registers the snapshot again.
 * UnregisterHotKeysOnDialogOpen must run first, because the other two depend on its snapshot and
 * on the shortcuts being unregistered.
 */
using CamtasiaRecorder.Options;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyDialogHelper : IHotKeyDialogHelper
    {
        private readonly IHotKeyBroker _hotKeyBroker;
        private readonly IRecorderCommands _recorderCommands;
        /// <summary>
        /// Snapshot taken when the dialog opens; RestoreHotKeysOnDialogCancel reads it back.
        /// </summary>
        private ShortcutCombination _origRecordShortcut;
        private ShortcutCombination _origStopShortcut;

        public HotKeyDialogHelper(IHotKeyBroker hotKeyBroker, IRecorderCommands recorderCommands)
        {
            _hotKeyBroker = hotKeyBroker ?? throw new System.ArgumentNullException(nameof(hotKeyBroker));
            _recorderCommands = recorderCommands ?? throw new System.ArgumentNullException(nameof(recorderCommands));
        }

        /// <summary>
        /// Unregistering first frees these combinations, so the dialog can reassign them and OK can
        /// register them again.
        /// </summary>
        public void UnregisterHotKeysOnDialogOpen(RecorderOptions options)
        {
            _origRecordShortcut = options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value;
            _origStopShortcut = options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;

            _hotKeyBroker.UnregisterHotKey(_origRecordShortcut.Key, _origRecordShortcut.Modifiers);
            _hotKeyBroker.UnregisterHotKey(_origStopShortcut.Key, _origStopShortcut.Modifiers);
        }

        /// <summary>
        /// Reads the values after the dialog has written them, and registers record/pause/resume
        /// before stop. Registration results are not checked here.
        /// </summary>
        public void RegisterHotKeysOnDialogOK(RecorderOptions options)
        {
            var newRecordShortcut = options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value;
            var newStopShortcut = options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;

            _hotKeyBroker.RegisterHotKey(newRecordShortcut.Key, newRecordShortcut.Modifiers,
                _recorderCommands.ToggleRecordingStateCommand,
                Properties.Resources.IDS_Shortcut_RecordPauseResume);

            _hotKeyBroker.RegisterHotKey(newStopShortcut.Key, newStopShortcut.Modifiers,
                _recorderCommands.StopRecordingCommand,
                Properties.Resources.IDS_Shortcut_Stop);
        }

        /// <summary>
        /// Re-registers the shortcuts captured at dialog open, ignoring any edits held in the
        /// options.
        /// </summary>
        public void RestoreHotKeysOnDialogCancel()
        {
            _hotKeyBroker.RegisterHotKey(_origRecordShortcut.Key, _origRecordShortcut.Modifiers,
                _recorderCommands.ToggleRecordingStateCommand,
                Properties.Resources.IDS_Shortcut_RecordPauseResume);

            _hotKeyBroker.RegisterHotKey(_origStopShortcut.Key, _origStopShortcut.Modifiers,
                _recorderCommands.StopRecordingCommand,
                Properties.Resources.IDS_Shortcut_Stop);
        }
    }
}
