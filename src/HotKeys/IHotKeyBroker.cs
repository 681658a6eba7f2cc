/*
 * Registers a hotkey that runs a command under a display name, and unregisters a hotkey by its key
 * and modifiers.
 */
using System;
using System.Windows.Input;
using System.Windows.Interop;
using CamtasiaRecorder.Options;

namespace CamtasiaRecorder.HotKeys
{
    public interface IHotKeyBroker
    {
        void RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command, String hotKeyName);
        Boolean UnregisterHotKey(Key key, ModifierKeys modifiers);
    }
}
