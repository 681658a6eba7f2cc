/*
 * Drives the main recorder window from application-wide events. It hides while recording,
 * reappears on stop and closes on request. When the command line asks to show it, it leaves the
 * minimized state only if no recording is running. During custom region selection it minimizes
 * itself and hides the region frame window, then restores both afterwards. Once loaded, it becomes
 * the owner of the region frame window.
 */
using System;
using System.Windows;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Screen;
using Prism.Events;

namespace CamtasiaRecorder
{
    public partial class RecorderWindow : Window
    {
        private readonly RecorderWindowLogic _logic;
        private readonly Window _regionSelectionWindow;
        private readonly IEventAggregator _eventAggregator;

        public RecorderWindow(RecorderWindowViewModel vm,
            RecorderWindowLogic logic, RegionSelectionWindow regionSelectionWindow, IEventAggregator eventAggregator)
        {
            // Each dependency is checked, and a null one throws ArgumentNullException before any
            // event subscription is made.
            _regionSelectionWindow = regionSelectionWindow ?? throw new ArgumentNullException(nameof(regionSelectionWindow));
            _logic = logic ?? throw new ArgumentNullException(nameof(logic));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            DataContext = vm ?? throw new ArgumentNullException(nameof(vm));
            Loaded += OnLoaded;

            InitializeComponent();

            _eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Subscribe(OnRegionCustomSelectionToggle);
            _eventAggregator.GetEvent<StartRecordingEvent>().Subscribe(OnStartRecording);
            _eventAggregator.GetEvent<StopRecordingEvent>().Subscribe(OnStopRecording);
            _eventAggregator.GetEvent<CloseRecorderEvent>().Subscribe(OnCloseRecorder);
            // Only this event is delivered on the UI thread; the others run on whichever thread
            // publishes them.
            _eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Subscribe(OnShowRecorderFromCommandLine, ThreadOption.UIThread);
        }

        private void OnCloseRecorder()
        {
            Close();
        }

        private void OnShowRecorderFromCommandLine()
        {
            RecorderWindowViewModel vm = DataContext as RecorderWindowViewModel;
            // Any state other than Stopped counts as recording. For example, minimized and stopped
            // restores to Normal, while minimized and paused stays minimized.
            if (_logic.ShouldRestoreWindow(WindowState, vm.RecordingState != RecordingState.Stopped))
                WindowState = WindowState.Normal;
        }

        private void OnStopRecording()
        {
            Visibility = Visibility.Visible;
        }

        private void OnStartRecording()
        {
            Visibility = Visibility.Collapsed;
        }

        private void OnRegionCustomSelectionToggle(bool isInRegionCustomSelection)
        {
            if (isInRegionCustomSelection)
            {
                WindowExtensions.SetIsAnimationEnabled(this, false); // otherwise quickly restoring on selection cancel fires DWM animations

                WindowState = WindowState.Minimized;
                _regionSelectionWindow.Hide();
            }
            else
            {
                WindowState = WindowState.Normal;
                // The frame was hidden for the selection; it comes back over the chosen region.
                _regionSelectionWindow.Show();
                WindowExtensions.SetIsAnimationEnabled(this, true); // restore animations
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This is set on Loaded because WPF refuses an owner window that has not yet been
            // shown.
            _regionSelectionWindow.Owner = this;
        }
    }
}
