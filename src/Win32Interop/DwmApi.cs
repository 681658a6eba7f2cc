/*
 * Imports the Desktop Window Manager call that sets one attribute on a window.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.Win32Interop
{
    static class DwmApi
    {
        /// <summary>
        /// attrValue points to the value and attrSize gives its size in bytes; the import is
        /// declared void, so the native HRESULT is not returned.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern void DwmSetWindowAttribute(IntPtr hwnd,
                                                        DWMWINDOWATTRIBUTE attr,
                                                        IntPtr attrValue,
                                                        uint attrSize);
    }
}
