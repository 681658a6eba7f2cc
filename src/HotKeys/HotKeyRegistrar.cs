/*
 * Registers system-wide hotkeys on one window and runs the bound ICommand when Windows reports the
 * hotkey. SetWindowHandle must be called first, because it stores the handle and hooks the
 * window's message procedure. Each successful registration takes the next integer id and links the
 * key combination to that id and the id to the command. WM_HOTKEY messages carry that id back so
 * the command can be found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Interop;
using NeverTranslateNS;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyRegistrar : IHotKeyRegistrar
    {
        private readonly IHotKeySystemWrapper _hotKeySystemWrapper;
        private IntPtr _windowHandle;
        /// <summary>
        /// Maps a registered hotkey id to the command that runs when it fires.
        /// </summary>
        private readonly Dictionary<int, ICommand> _commandTable = new Dictionary<int, ICommand>();
        /// <summary>
        /// Maps a key combination to its id so UnregisterHotKey can find it.
        /// </summary>
        private readonly Dictionary<(Key key, ModifierKeys modifiers), int> _idTable = new Dictionary<(Key key, ModifierKeys modifiers), int>();
        /// <summary>
        /// Starts at 1 and only grows after a successful registration, so a rejected attempt leaves
        /// the same id for the next try.
        /// </summary>
        private int _id = 1;

        public HotKeyRegistrar(IHotKeySystemWrapper hotKeySystemWrapper)
        {
            _hotKeySystemWrapper = hotKeySystemWrapper ?? throw new ArgumentNullException(nameof(hotKeySystemWrapper));
        }

        public void SetWindowHandle(IntPtr windowHandle)
        {
            _windowHandle = windowHandle;
            HwndSource source = HwndSource.FromHwnd(windowHandle);
            source.AddHook(WndProc);
        }

        public bool RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command)
        {
            if (_windowHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The window handle must be set before calling RegisterHotKey."));
            }

            var result = _hotKeySystemWrapper.RegisterHotKey(_windowHandle, _id, key, modifiers);

            // Both tables are filled only when the system accepts the hotkey, so a rejected
            // combination leaves no entry.
            if (result)
            {
                _commandTable.Add(_id, command);
                _idTable.Add((key, modifiers), _id);
                _id++;
            }

            return result;
        }

        public bool UnregisterHotKey(Key key, ModifierKeys modifiers)
        {
            if (_windowHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The window handle must be set before calling UnregisterHotKey."));
            }

            // Returns false for combinations this instance never registered, without calling the
            // system.
            if (!_idTable.TryGetValue((key, modifiers), out int id))
            {
                return false;
            }

            var result = _hotKeySystemWrapper.UnregisterHotKey(_windowHandle, id);

            // If the system call fails, the entries stay and the combination remains mapped.
            if (result)
            {
                _commandTable.Remove(id);
                _idTable.Remove((key, modifiers));
            }

            return result;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_HOTKEY = 0x0312;

            // The wParam of WM_HOTKEY is the id passed at registration, and the command runs only
            // if CanExecute allows it. Returning zero without setting handled lets other hooks
            // still see every message.
            if (msg == WM_HOTKEY && _commandTable.TryGetValue((int)wParam, out ICommand command) && command.CanExecute(null))
            {
                command.Execute(null);
            }

            return IntPtr.Zero;
        }
    }
}
