/*
 * Tracks the monitor layout. It enumerates the display monitors through User32, stores their
 * MONITORINFO sorted with the primary first, and unions their bounds into one virtual-screen
 * rectangle. The list is rebuilt at construction and on each SystemEvents.DisplaySettingsChanged,
 * after which ScreenInfoChangedEvent is published so that subscribers can read VirtualScreen or
 * AllScreens again. Dispose removes the static event handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Prism.Events;
using CamtasiaRecorder.Events;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using ObsaDex.Win32;

namespace CamtasiaRecorder.Screen
{
    [ExcludeFromCodeCoverage]
    public class ScreenInfoProvider : IScreenInfoProvider, IDisposable
    {
        private readonly IEventAggregator _eventAggregator;
        public Rectangle VirtualScreen => _virtualScreen;
        private Rectangle _virtualScreen = new Rectangle();
        /// <summary>
        /// Builds a new list on each read, in sorted order, so index 0 is the primary monitor when
        /// one is flagged.
        /// </summary>
        public List<Rectangle> AllScreens => _monitors.Select(m => m.rcMonitor.ToRectangle()).ToList();
        private readonly List<MONITORINFO> _monitors = new List<MONITORINFO>();

        public ScreenInfoProvider(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            UpdateMonitorInfo();

            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
        }
        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            UpdateMonitorInfo();

            // Published only after UpdateMonitorInfo has run, so subscribers that read the
            // provider see the new layout.
            _eventAggregator.GetEvent<ScreenInfoChangedEvent>().Publish();
        }

        [DllImport("User32", CharSet = CharSet.Auto)]
        static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr rcClip, MONITORENUMPROC lpfnEnum, IntPtr pData);

        [DllImport("User32", CharSet = CharSet.Auto)]
        static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO info);
        private void UpdateMonitorInfo()
        {
            _monitors.Clear();
            _virtualScreen = new Rectangle();

            // MonitorEnumProc is called once per monitor and fills _monitors before the sort
            // below.
            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, MonitorEnumProc, IntPtr.Zero);

            // Sort uses MONITORINFO.CompareTo: primary first, then by Left, then by Top. For
            // example, a primary at 0,0 and others at -1920,0 and 1920,0 sort as primary, then
            // -1920, then 1920.
            _monitors.Sort();

            foreach (var monitor in _monitors)
                _virtualScreen = Rectangle.Union(_virtualScreen, monitor.rcMonitor.ToRectangle());

        }

        private delegate bool MONITORENUMPROC(IntPtr hMonitor, IntPtr hDC, IntPtr pRect, IntPtr pData);
        private static int MONITORINFOF_PRIMARY = 1;
        private bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, IntPtr lprcMonitor, IntPtr dwData)
        {
            MONITORINFO monitorInfo = new MONITORINFO
            {
                cbSize = Marshal.SizeOf(typeof(MONITORINFO))
            };

            // A monitor whose info cannot be read is skipped, and returning true keeps the
            // enumeration going.
            if (GetMonitorInfo(hMonitor, ref monitorInfo))
                _monitors.Add(monitorInfo);

            return true;
        }
        /// <summary>
        /// Field order and types match the native MONITORINFO layout, because the struct is passed
        /// by reference to GetMonitorInfo.
        /// </summary>
        private struct MONITORINFO : IComparable<MONITORINFO>
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
            public int CompareTo(MONITORINFO other)
            {
                //put primary monitor first
                bool thisIsPrimary = IsPrimary(this);
                bool otherIsPrimary = IsPrimary(other);
                //if this is primary and other isn't, sort before other
                if (thisIsPrimary && !otherIsPrimary)
                    return -1;
                //if this isn't primary and other is sort after other
                if (!thisIsPrimary && otherIsPrimary)
                    return 1;

                //sory by location (first by left, then by top)
                int compareResult = rcMonitor.Left.CompareTo(other.rcMonitor.Left);
                if (compareResult == 0)
                    compareResult = rcMonitor.Top.CompareTo(other.rcMonitor.Top);
                return compareResult;
            }

            private bool IsPrimary(MONITORINFO monitorInfo)
            {
                return (monitorInfo.dwFlags & MONITORINFOF_PRIMARY) == MONITORINFOF_PRIMARY;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Removing the handler matters because SystemEvents is static and would otherwise keep
            // this instance reachable and updating.
            if (disposing)
            {
                // Dispose managed resources.
                SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
            }
        }
    }
}
