/*
 * Suspends hotkeys while the options dialog is open, then re-registers them on OK or restores them
 * on Cancel.
 */
using CamtasiaRecorder.Options;

namespace CamtasiaRecorder.HotKeys
{
    public interface IHotKeyDialogHelper
    {
        void UnregisterHotKeysOnDialogOpen(RecorderOptions options);
        void RegisterHotKeysOnDialogOK(RecorderOptions options);
        void RestoreHotKeysOnDialogCancel();
    }
}
