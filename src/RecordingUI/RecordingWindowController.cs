/*
 * Manages the recording window around a recording. Start creates the window minimized, shows the
 * capture-region indicator, masks the recorder's own visible windows and then restores the window.
 * Stop closes both and unmasks. Each step re-reads the UseWindowMask option. Windows announced
 * later through MaskableWindowIsShownEvent are masked as they appear. Handles masked at start are
 * kept in _allWindows until unmasked at stop or rebuilt at the next start.
 */
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using ObsaDex.Win32;
using WPFRecorderInteropTypes;

namespace CamtasiaRecorder.RecordingUI
{
    public class RecordingWindowController : IRecordingWindowController
    {
        private readonly IRecorderGate _recorderGate;
        private readonly IRecordingWindowDisplayer _recordingWindowDisplayer;
        private readonly IRecorderConfig _recorderConfig;
        private readonly RecorderOptions _recorderOptions;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Filled by EnumWindowProc and shared between masking at start and unmasking at stop.
        /// </summary>
        private readonly List<IntPtr> _allWindows = new List<IntPtr>();

        /// <summary>
        /// Only EnumThreadWindows is declared here; the other Win32 calls come from the User32
        /// helper.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        private static extern bool EnumThreadWindows(Int32 dwThreadId, WNDENUMPROC lpfn, IntPtr lParam);

        private delegate bool WNDENUMPROC(IntPtr hWnd, IntPtr lParam);

        public RecordingWindowController(IRecorderGate recorderGate,
            IRecordingWindowDisplayer recordingWindowDisplayer,
            IRecorderConfig recorderConfig,
            RecorderOptions recorderOptions,
            IEventAggregator eventAggregator)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _recordingWindowDisplayer = recordingWindowDisplayer ?? throw new ArgumentNullException(nameof(recordingWindowDisplayer));
            _recorderConfig = recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // Windows masked through this event are not added to _allWindows, so UnMaskWindow does
            // not pass them to MaskWindow(false).
            _eventAggregator.GetEvent<MaskableWindowIsShownEvent>().Subscribe(MaskableWindowIsShown);
        }

        private void MaskableWindowIsShown(IntPtr intPtr)
        {
            // The option is read when the event arrives, not when the controller was built.
            if (false == _recorderOptions.Get<bool>(OptionIds.UseWindowMask).Value)
            {
                return;
            }

            _recorderGate.MaskWindow(intPtr, true);
        }

        public async Task StartRecordingAsync(RecorderWindowViewModel vm)
        {
            _recordingWindowDisplayer.CreateRecordingWindow(vm);
            // The recording window already exists when MaskWindowsAsync enumerates the UI thread's
            // windows, and it is only restored to normal after masking completes.
            _recordingWindowDisplayer.ShowRecordingWindow(WindowState.Minimized);
            _recordingWindowDisplayer.CreateAndShowRecordingRegionIndicator(vm.ScreenVM.CaptureRectInPixel);

            await MaskWindowsAsync();

            _recordingWindowDisplayer.ShowRecordingWindow(WindowState.Normal);
        }

        public void ShowCountDownIfRequired()
        {
            // Read at call time, so a change to the option applies to the next recording.
            if (false == _recorderOptions.Get<bool>(OptionIds.ShowCountDown).Value)
            {
                return;
            }

            _recordingWindowDisplayer.CreateAndShowCountDown();
        }

        public void StopRecording()
        {
            _recordingWindowDisplayer.CloseRecordingWindow();
            _recordingWindowDisplayer.CloseRecordingRegionIndicator();
            UnMaskWindow();
        }

        private void UnMaskWindow()
        {
            // When the option is off, the list is left as is. CreateProcessWindowList clears it at
            // the next start.
            if (false == _recorderOptions.Get<bool>(OptionIds.UseWindowMask).Value)
            {
                return;
            }

            foreach (var window in _allWindows)
            {
                _recorderGate.MaskWindow(window, false);
            }

            _allWindows.Clear();
        }

        private async Task MaskWindowsAsync()
        {
            if (false == _recorderOptions.Get<bool>(OptionIds.UseWindowMask).Value)
            {
                return;
            }

            CreateProcessWindowList();

            foreach (var window in _allWindows)
            {
                _recorderGate.MaskWindow(window, true);
            }

            // Prevent a race condition where the recording starts before the mask is fully applied
            if (false == _recorderOptions.Get<bool>(OptionIds.ShowCountDown).Value)
            {
                // Without a countdown there is no other pause before capture starts, so the
                // configured delay in milliseconds is awaited here.
                await Task.Delay(_recorderConfig.DelayMSAfterMask);
            }
        }

        private void CreateProcessWindowList()
        {
            // Cleared first so handles from an earlier recording are not masked again.
            _allWindows.Clear();

            // The recorder is a WPF process. Enumerating all the controlling windows and all their child windows,
            // will return all the windows in the recorder process

            if (Application.Current is null)
            {
                // Without a current WPF application the list stays empty and nothing is masked.
                return;
            }

            var mainHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            // Collects the main window's child windows here, and the top-level windows of its
            // thread on the next call.
            User32.EnumChildWindows(mainHandle, EnumWindowProc, IntPtr.Zero);

            // GetWindowThreadProcessId returns the thread id, cast to int for the declared
            // signature. The process id it also outputs is not used.
            EnumThreadWindows((int)User32.GetWindowThreadProcessId(mainHandle, out var pid), EnumWindowProc, IntPtr.Zero);
        }

        private bool EnumWindowProc(IntPtr hWnd, IntPtr lParam)
        {
            if (User32.IsWindowVisible(hWnd))
            {
                _allWindows.Add(hWnd);
            }

            // Returning true continues the enumeration, so every window is visited and only
            // visible ones are kept.
            return true;
        }
    }
}
