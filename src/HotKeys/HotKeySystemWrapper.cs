using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using ObsaDex.Win32;

namespace CamtasiaRecorder.HotKeys
{
    [ExcludeFromCodeCoverage]
    public class HotKeySystemWrapper : IHotKeySystemWrapper
    {
        /// <summary>
        /// WPF Key values differ from Win32 virtual key codes, so the key is translated before the
        /// native call; modifiers are passed through unchanged.
        /// </summary>
        public bool RegisterHotKey(nint hwnd, int id, Key key, ModifierKeys modifiers)
        {
            var virtualKey = (VirtualKeys)KeyInterop.VirtualKeyFromKey(key);
            return User32.RegisterHotKey(hwnd, id, modifiers, (int)virtualKey);
        }

        public bool UnregisterHotKey(nint hwnd, int id)
        {
            return User32.UnregisterHotKey(hwnd, id);
        }
    }
}
