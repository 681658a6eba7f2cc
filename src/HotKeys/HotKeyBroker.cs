/*
 * Wraps hot-key registration so that a failed registration is reported to the user as an error
 * dialog rather than returned to the caller. Unregistration is passed straight through to the
 * registrar and its result returned unchanged.
 */
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyBroker : IHotKeyBroker
    {
        private readonly IHotKeyRegistrar _hotKeyRegistrar;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;

        public HotKeyBroker(IHotKeyRegistrar hotKeyRegistrar, IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            _hotKeyRegistrar = hotKeyRegistrar ?? throw new ArgumentNullException(nameof(hotKeyRegistrar));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        public void RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command, string hotKeyName)
        {
            // The registrar returns false when the combination cannot be taken. Only then is a
            // message built from the keystroke text, the recorder name and the caller's hot-key
            // name, and shown with the error icon. A successful registration produces no output.
            if (false == _hotKeyRegistrar.RegisterHotKey(key, modifiers, command))
            {
                var keyString = ShortcutHelper.KeystrokeToString(key, modifiers);
                var message = String.Format(Resources.IDS_Error_Unable_To_Assign_Shortcut, RecorderDefines.RecorderName, keyString, hotKeyName);
                _recorderDialogDisplayer.ShowMessage(message, MessageBoxImage.Error);
            }
        }

        [ExcludeFromCodeCoverage]
        public bool UnregisterHotKey(Key key, ModifierKeys modifiers)
        {
            return _hotKeyRegistrar.UnregisterHotKey(key, modifiers);
        }
    }
}
