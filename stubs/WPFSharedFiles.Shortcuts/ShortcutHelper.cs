// Replacement for the shared WPF helper library: keyboard shortcuts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;

namespace WPFSharedFiles.Shortcuts
{
    /// <summary>
    /// Shows shortcuts as text and stores them as strings.
    /// </summary>
    public static class ShortcutHelper
    {
        private const char Separator = '|';

        /// <summary>
        /// Text such as "Ctrl+Shift+F9"; empty for no key and no modifiers.
        /// </summary>
        public static string KeystrokeToString(Key key, ModifierKeys modifiers)
        {
            var parts = new List<string>();
            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                parts.Add("Ctrl");
            }

            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                parts.Add("Alt");
            }

            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                parts.Add("Shift");
            }

            if (modifiers.HasFlag(ModifierKeys.Windows))
            {
                parts.Add("Win");
            }

            if (key != Key.None)
            {
                parts.Add(new KeyConverter().ConvertToString(null, CultureInfo.InvariantCulture, key));
            }

            return string.Join("+", parts);
        }

        /// <summary>
        /// Stores a shortcut as "Modifiers|Key" with the enum names, e.g. "Control, Shift|F9".
        /// </summary>
        public static string SerializeShortcutToString(ShortcutCombination shortcut)
        {
            return shortcut.Modifiers.ToString() + Separator + shortcut.Key;
        }

        /// <summary>
        /// Reads what SerializeShortcutToString wrote; EmptyShortcut for anything else.
        /// </summary>
        public static ShortcutCombination SerializeShortcutFromString(string text)
        {
            var parts = text?.Split(Separator);
            if (parts != null && parts.Length == 2
                && Enum.TryParse(parts[0], out ModifierKeys modifiers)
                && Enum.TryParse(parts[1], out Key key))
            {
                return new ShortcutCombination(key, modifiers);
            }

            return ShortcutCombination.EmptyShortcut;
        }
    }
}
