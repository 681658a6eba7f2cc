// Replacement for the shared Win32 helper library: the window enumeration callback.
using System;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Called for each enumerated window; return false to stop the enumeration.
    /// </summary>
    public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);
}
