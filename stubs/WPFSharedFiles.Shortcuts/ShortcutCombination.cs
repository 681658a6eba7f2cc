// Replacement for the shared WPF helper library: keyboard shortcuts.
using System;
using System.Windows.Input;

namespace WPFSharedFiles.Shortcuts
{
    /// <summary>
    /// A key with its modifier keys; equal when both match.
    /// </summary>
    public class ShortcutCombination : IEquatable<ShortcutCombination>
    {
        public ShortcutCombination(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        /// <summary>
        /// No shortcut: no key and no modifiers.
        /// </summary>
        public static ShortcutCombination EmptyShortcut { get; } = new ShortcutCombination(Key.None, ModifierKeys.None);

        public Key Key { get; }

        public ModifierKeys Modifiers { get; }

        public bool Equals(ShortcutCombination other)
        {
            return other is object && Key == other.Key && Modifiers == other.Modifiers;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShortcutCombination);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Key, Modifiers);
        }

        public static bool operator ==(ShortcutCombination left, ShortcutCombination right)
        {
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(ShortcutCombination left, ShortcutCombination right)
        {
            return !(left == right);
        }
    }
}
