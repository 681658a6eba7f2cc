// Replacement for the shared WPF helper library: a WPF host for a plain native child window.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace WPFSharedFiles
{
    /// <summary>
    /// Hosts a native "static" child window of a fixed size that native code can draw into.
    /// </summary>
    public class Win32WndHost : HwndHost
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;

        private readonly int _width;
        private readonly int _height;

        public Win32WndHost(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Raised with the child's handle when it is created, and with IntPtr.Zero when it is destroyed.
        /// </summary>
        public event EventHandler<WindowsHandleEventArgs> HostHandleChanged;

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            var hwnd = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_VISIBLE, 0, 0, _width, _height,
                hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            if (hwnd == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            HostHandleChanged?.Invoke(this, new WindowsHandleEventArgs(hwnd));
            return new HandleRef(this, hwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow(hwnd.Handle);
            HostHandleChanged?.Invoke(this, new WindowsHandleEventArgs(IntPtr.Zero));
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
            int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyWindow(IntPtr hwnd);
    }
}
