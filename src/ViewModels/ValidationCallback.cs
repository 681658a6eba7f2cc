/*
 * Decides whether a shortcut combination is acceptable for a given shortcut id.
 */
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.ViewModels
{
    public delegate bool ValidationCallback(ShortcutCombination shortcutCombination, string shortcutId);
}
