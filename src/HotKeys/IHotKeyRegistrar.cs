/*
 * Binds key-and-modifier hotkeys to commands for a window handle supplied through SetWindowHandle.
 * Each call reports success as a Boolean.
 */
using System;
using System.Windows.Input;

namespace CamtasiaRecorder.HotKeys
{
    public interface IHotKeyRegistrar
    {
        void SetWindowHandle(IntPtr windowHandle);
        Boolean RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command);
        Boolean UnregisterHotKey(Key key, ModifierKeys modifiers);
    }
}
