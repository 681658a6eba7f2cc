// Replacement for the shared WPF helper library: keyboard shortcuts.
namespace WPFSharedFiles.Shortcuts
{
    /// <summary>
    /// Whether a shortcut input is showing its shortcut or waiting for a key press.
    /// </summary>
    public enum ShortcutInputStatus
    {
        Idle,
        Editing,
    }
}
