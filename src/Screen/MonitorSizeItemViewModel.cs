using Prism.Mvvm;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// A single Monitor that has a name <see cref="ScreenSizeItemViewModel.DisplayName"/>,
    /// width <see cref="ScreenSizeItemViewModel.Width"/>,
    /// height <see cref="ScreenSizeItemViewModel.Height"/>
    /// top <see cref="Top"/>,
    /// left <see cref="Left"/>.
    /// </summary>
    public class MonitorSizeItemViewModel : ScreenSizeItemViewModel
    {
        private int _top;
        private int _left;

        /// <summary>
        /// Top and Left are the monitor's position; width and height are handled by the base class.
        /// </summary>
        public MonitorSizeItemViewModel(string displayName, int width, int height, int top, int left)
            : base(displayName, width, height)
        {
            Top = top;
            Left = left;
        }

        public int Top { get => _top; set => SetProperty(ref _top, value); }
        public int Left { get => _left; set => SetProperty(ref _left, value); }
    }
}
