// Replacement for the shared WPF helper library: keyboard shortcuts.
namespace WPFSharedFiles.Shortcuts
{
    /// <summary>
    /// What a shortcut input control reads and sets.
    /// </summary>
    public interface IShortcut
    {
        /// <summary>
        /// The shortcut; the input sets it from a key press.
        /// </summary>
        ShortcutCombination ShortcutCombination { get; set; }

        /// <summary>
        /// The shortcut as shown to the user.
        /// </summary>
        string DisplayString { get; }

        /// <summary>
        /// True when the current shortcut was rejected.
        /// </summary>
        bool HasError { get; }

        ShortcutInputStatus ShortcutInputStatus { get; set; }
    }
}
