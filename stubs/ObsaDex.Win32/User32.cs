// Replacement for the shared Win32 helper library: the user32.dll calls the recorder makes.
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Calls into user32.dll.
    /// </summary>
    public static class User32
    {
        /// <summary>
        /// Registers a system-wide hotkey that posts WM_HOTKEY to the window. WPF's ModifierKeys
        /// values equal the Win32 MOD_ flags.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, ModifierKeys fsModifiers, int vk);

        /// <summary>
        /// Removes a hotkey registered by RegisterHotKey.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Moves and sizes the window, in screen pixels.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height,
            [MarshalAs(UnmanagedType.Bool)] bool repaint);

        /// <summary>
        /// Calls the callback for every child window of the parent until it returns false.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc callback, IntPtr lParam);

        /// <summary>
        /// Returns the id of the thread that created the window, and its process id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// Whether the window has the visible style.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// The window's bounds in screen pixels.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
    }
}
