/*
 * Holds the pixel capture rectangle and whether the screen is recorded, keeping config,
 * ScreenSizesVM, the recorder gate and the selection window in step. Typed sizes and size items
 * are fitted to the virtual screen. The commands store the rectangle and publish
 * MoveSelectionWindowEvent, while dragging the selection window only stores it. Initialize must be
 * called after construction to load the saved rectangle and flag. Recording start hides the
 * selection window, and stop shows it again while the screen is recorded.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CamtasiaRecorder;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Events;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonViewModel.Command;
using WPFRecorderInteropTypes;

namespace CamtasiaRecorder.Screen
{
    public class ScreenViewModel : BindableBase
    {
        private readonly IRecorderGate _recorderGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly IScreenInfoProvider _screenInfoProvider;
        private readonly IRegionCustomSelector _regionCustomSelector;
        private readonly ScreenConfig _screenConfig;
        /// <summary>
        /// Typed widths and heights below these are raised to them.
        /// </summary>
        public const int RecorderCaptureAreaMinWidth = 16;
        public const int RecorderCaptureAreaMinHeight = 16;
        public ScreenViewModel(IRecorderGate recorderGate, ScreenSizesViewModel screenSizesVM, IEventAggregator eventAggregator,
            IRegionCustomSelector regionCustomSelector, IRecorderConfig recorderConfig, IScreenInfoProvider screenInfoProvider)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _regionCustomSelector = regionCustomSelector ?? throw new ArgumentNullException(nameof(regionCustomSelector));
            _screenInfoProvider = screenInfoProvider ?? throw new ArgumentNullException(nameof(screenInfoProvider));
            ScreenSizesVM = screenSizesVM ?? throw new ArgumentNullException(nameof(screenSizesVM));
            if (recorderConfig == null)
            {
                throw new ArgumentNullException(nameof(recorderConfig));
            }
            _screenConfig = recorderConfig.ScreenConfig;
            // Drag events only store the rectangle; no move event is published back and
            // ScreenSizesVM is not told.
            _eventAggregator.GetEvent<UserDraggedToMoveOrSizeSelectionWindowEvent>().Subscribe(CaptureRectChanged);
            _eventAggregator.GetEvent<StartRecordingEvent>().Subscribe(OnStartRecording);
            _eventAggregator.GetEvent<StopRecordingEvent>().Subscribe(OnStopRecording);
        }
        private void OnStopRecording()
        {
            // After a stop, the selection window reappears only if screen recording is still on.
            SelectionWindowIsVisible = RecordScreen;
        }
        private void OnStartRecording()
        {
            SelectionWindowIsVisible = false;
        }
        public ScreenSizesViewModel ScreenSizesVM { get; }

        public void Initialize()
        {
            // Initialized first because the capture rectangle may fall back to DefaultScreenSize;
            // EnableScreen then applies the saved flag to the gate and the selection window.
            ScreenSizesVM.Initialize();
            InitializeCaptureRect();
            EnableScreen(_screenConfig.RecordScreen);
        }

        private void InitializeCaptureRect()
        {
            // The saved rectangle is kept only if it is non-empty and wholly inside the virtual
            // screen. On a virtual screen from 0 to 1920 wide, a saved 1800,0,400,300 ends at
            // 2200, so the default is used.
            var isInvalidRect = _screenConfig.CaptureRect.IsEmpty ||
                !_screenInfoProvider.VirtualScreen.Contains(_screenConfig.CaptureRect);
            CaptureRectInPixel = isInvalidRect ? ScreenSizesVM.DefaultScreenSize : _screenConfig.CaptureRect;
            ScreenSizesVM.CaptureRectChanged(CaptureRectInPixel);
        }

        public void SetRecordingRect()
        {
            // Nothing in this class calls it; the gate receives the rectangle only when a caller
            // asks.
            _recorderGate.SetRecordingRect(CaptureRectInPixel);
        }

        private void CommitWidthChange(string textBoxText)
        {
            var captureRect = CaptureRectInPixel;
            bool isValidInput = int.TryParse(textBoxText, out int width);
            if (!isValidInput || (width <= 0) || (width == captureRect.Width))
            {
                // Raising without a change makes bindings read the stored rectangle again in place
                // of the rejected or unchanged text.
                RaisePropertyChanged(nameof(CaptureRectInPixel));
            }
            else
            {
                // Clamped to 16 through the virtual screen width, then moved left if it would pass
                // the right edge. On a screen from 0 to 1920 with X at 1500, a typed 600 ends at
                // 2100, so X becomes 1320; a typed 5000 becomes 1920 with X at 0, and a typed 8
                // becomes 16.
                width = Math.Min(width, _screenInfoProvider.VirtualScreen.Width);
                width = Math.Max(width, RecorderCaptureAreaMinWidth);
                // Rectangle is a struct, so captureRect is a copy and the property changes only
                // when it is assigned back.
                captureRect.Width = width;
                if (captureRect.X + width > _screenInfoProvider.VirtualScreen.Right)
                {
                    captureRect.X = _screenInfoProvider.VirtualScreen.Right - width;
                }
                CaptureRectInPixel = captureRect;
                ScreenSizesVM.CaptureRectChanged(captureRect);
                _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(captureRect);
            }
        }
        public ICommand CommitWidthChangeCommand =>
            _CommitWidthChangeCommand ?? (_CommitWidthChangeCommand = new RelayCommand<string>(CommitWidthChange, x => true));
        private ICommand _CommitWidthChangeCommand;

        /// <summary>
        /// Same steps on the vertical axis: Y at 900 with a typed 400 on a screen whose bottom is
        /// 1080 gives Y 680.
        /// </summary>
        private void CommitHeightChange(string textBoxText)
        {
            var captureRect = CaptureRectInPixel;
            bool isValidInput = int.TryParse(textBoxText, out int height);
            if (!isValidInput || (height <= 0) || (height == captureRect.Height))
            {
                RaisePropertyChanged(nameof(CaptureRectInPixel));
            }
            else
            {
                height = Math.Min(height, _screenInfoProvider.VirtualScreen.Height);
                height = Math.Max(height, RecorderCaptureAreaMinHeight);
                captureRect.Height = height;
                if (captureRect.Y + height > _screenInfoProvider.VirtualScreen.Bottom)
                {
                    captureRect.Y = _screenInfoProvider.VirtualScreen.Bottom - height;
                }
                CaptureRectInPixel = captureRect;
                ScreenSizesVM.CaptureRectChanged(captureRect);
                _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(captureRect);
            }
        }
        public ICommand CommitHeightChangeCommand =>
            _CommitHeightChangeCommand ?? (_CommitHeightChangeCommand = new RelayCommand<string>(CommitHeightChange, x => true));
        private ICommand _CommitHeightChangeCommand;

        public System.Drawing.Rectangle CaptureRectInPixel
        {
            get => _CaptureRectInPixel;
            // Every assignment raises IsFullScreen and writes the config, even when SetProperty
            // found no change.
            set
            {
                SetProperty(ref _CaptureRectInPixel, value);
                RaisePropertyChanged(nameof(IsFullScreen));
                _screenConfig.CaptureRect = CaptureRectInPixel;
            }
        }
        private System.Drawing.Rectangle _CaptureRectInPixel;

        /// <summary>
        /// True only for an exact match with some screen's bounds, such as 0,0,1920,1080; a
        /// one-pixel difference gives false.
        /// </summary>
        public bool IsFullScreen => 
            _screenInfoProvider.AllScreens.Any(rect => rect == CaptureRectInPixel);

        private void CaptureRectChanged(System.Drawing.Rectangle captureRect)
        {
            CaptureRectInPixel = captureRect;
        }

        public bool SelectionWindowIsVisible
        {
            get => _SelectionWindowIsVisible;
            set => SetProperty(ref _SelectionWindowIsVisible, value);
        }
        private bool _SelectionWindowIsVisible;

        public bool RecordScreen
        {
            get => _RecordScreen;
            // Each assignment writes the config and publishes RecordingStreamChanged, even without
            // a change; the gate is told only through EnableScreen.
            set
            {
                SetProperty(ref _RecordScreen, value);
                _screenConfig.RecordScreen = RecordScreen;
                _eventAggregator.GetEvent<RecordingStreamChanged>().Publish();
            }
        }
        private bool _RecordScreen;
        public ICommand ToggleRecordScreenCommand =>
            _toggleRecordScreenCommand ?? (_toggleRecordScreenCommand = new RelayCommand(ToggleRecordScreen));
        private ICommand _toggleRecordScreenCommand;

        private void ToggleRecordScreen()
        {
            EnableScreen(!RecordScreen);
        }

        private void EnableScreen(bool isEnabled)
        {
            // The flag is set first, then the gate, then the selection window visibility.
            RecordScreen = isEnabled;
            _recorderGate.SetCaptureScreen(RecordScreen);
            SelectionWindowIsVisible = RecordScreen;
        }
        public ICommand SetDefaultScreenSizeCommand =>
            _setDefaultScreenSizeCommand ?? (_setDefaultScreenSizeCommand = new RelayCommand(SetDefaultScreenSize));
        private ICommand _setDefaultScreenSizeCommand;

        /// <summary>
        /// Applies the default size and moves the selection window to it.
        /// </summary>
        private void SetDefaultScreenSize()
        {
            CaptureRectInPixel = ScreenSizesVM.DefaultScreenSize;
            ScreenSizesVM.CaptureRectChanged(CaptureRectInPixel);
            _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(CaptureRectInPixel);
        }
        public ICommand ChooseRegionCommand =>
            _chooseRegionCommand ?? (_chooseRegionCommand = new RelayCommand(ChooseScreenRegion));
        private ICommand _chooseRegionCommand;
        /// <summary>
        /// The casts truncate toward zero, so 10.7 becomes 10 and -0.5 becomes 0.
        /// </summary>
        private static System.Drawing.Rectangle RectToRectangle(Rect rect)
        {
            return new System.Drawing.Rectangle(
                (int)rect.X,
                (int)rect.Y,
                (int)rect.Width,
                (int)rect.Height);
        }
        /// <summary>
        /// Publishes the custom selection toggle as true before the selection and false after it. A
        /// canceled selection keeps the current rectangle, but screen recording is turned on either
        /// way.
        /// </summary>
        private async void ChooseScreenRegion()
        {
            _eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Publish(true);

            RegionCustomSelectionResult result = await _regionCustomSelector.GetSelectionAsync();
            if (!result.Canceled)
            {
                CaptureRectInPixel = RectToRectangle(result.Selection);
                ScreenSizesVM.CaptureRectChanged(CaptureRectInPixel);
                _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(CaptureRectInPixel);
            }
            if (!RecordScreen)
            {
                ToggleRecordScreen();
            }

            _eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Publish(false);
        }
        public ICommand ChooseScreenSizeCommand =>
            _chooseScreenSizeCommand ?? (_chooseScreenSizeCommand = new RelayCommand<ScreenSizeItemViewModel>(ChooseScreenSize));
        private ICommand _chooseScreenSizeCommand;

        /// <summary>
        /// Turns screen recording on first. A monitor item takes that monitor's bounds. Any other
        /// item keeps the current top-left and is pushed back only past the right and bottom edges:
        /// at 1700,900, a 640×480 size on a 1920×1080 screen from 0,0 moves to 1280,600.
        /// </summary>
        private void ChooseScreenSize(ScreenSizeItemViewModel screenSize)
        {
            if (!RecordScreen)
            {
                ToggleRecordScreen();
            }

            if (screenSize is MonitorSizeItemViewModel monitor)
            {
                CaptureRectInPixel = new System.Drawing.Rectangle(monitor.Left, monitor.Top, monitor.Width, monitor.Height);
                // These branches set the selected item on ScreenSizesVM rather than calling
                // CaptureRectChanged.
                ScreenSizesVM.SelectedScreenSizeItemViewModel = monitor;
            }
            else
            {
                System.Drawing.Rectangle captureRectInPixel = new System.Drawing.Rectangle(
                    CaptureRectInPixel.Left, CaptureRectInPixel.Top, screenSize.Width, screenSize.Height);
                if (captureRectInPixel.X + screenSize.Width > _screenInfoProvider.VirtualScreen.Right)
                {
                    captureRectInPixel.X = _screenInfoProvider.VirtualScreen.Right - screenSize.Width;
                }
                if (captureRectInPixel.Y + screenSize.Height > _screenInfoProvider.VirtualScreen.Bottom)
                {
                    captureRectInPixel.Y = _screenInfoProvider.VirtualScreen.Bottom - screenSize.Height;
                }
                CaptureRectInPixel = captureRectInPixel;
                ScreenSizesVM.SelectedScreenSizeItemViewModel = screenSize;
            }
            _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(CaptureRectInPixel);
        }
    }
}
