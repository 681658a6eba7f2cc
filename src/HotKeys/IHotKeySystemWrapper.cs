/*
 * Wraps system hotkey registration for a window handle and a numeric id.
 */
using System;
using System.Windows.Input;

namespace CamtasiaRecorder.HotKeys
{
    public interface IHotKeySystemWrapper
    {
        Boolean RegisterHotKey(IntPtr hwnd, Int32 id, Key key, ModifierKeys modifiers);
        Boolean UnregisterHotKey(IntPtr hwnd, Int32 id);
    }
}
