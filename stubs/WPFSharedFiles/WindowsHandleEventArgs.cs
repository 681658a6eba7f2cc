// Replacement for the shared WPF helper library: event data carrying a native window handle.
using System;

namespace WPFSharedFiles
{
    /// <summary>
    /// Carries the handle of a hosted native window (IntPtr.Zero once it is destroyed).
    /// </summary>
    public class WindowsHandleEventArgs : EventArgs
    {
        public WindowsHandleEventArgs(IntPtr handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// The native window handle.
        /// </summary>
        public IntPtr Handle { get; }
    }
}
