/*
 * Thin pass-through from WPF key types to the Win32 RegisterHotKey and UnregisterHotKey calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using ObsaDex.Win32;

namespace CamtasiaRecorder.HotKeys
{
    [ExcludeFromCodeCoverage]
    public class HotKeySystemWrapper : IHotKeySystemWrapper
    {
        public bool RegisterHotKey(IntPtr hwnd, int id, Key key, ModifierKeys modifiers)
        {
            // Converts the WPF Key into a Win32 virtual-key code before registering.
            return User32.RegisterHotKey(hwnd, id, modifiers, KeyInterop.VirtualKeyFromKey(key));
        }

        public bool UnregisterHotKey(IntPtr hwnd, int id)
        {
            return User32.UnregisterHotKey(hwnd, id);
        }
    }
}
