/*
 * Supplies the screen-size presets for the UI: fixed widescreen and social-media sizes, plus one
 * entry per monitor that is rebuilt from IScreenInfoProvider on Initialize and on each
 * ScreenInfoChangedEvent. When UserDraggedToMoveOrSizeSelectionWindowEvent reports a new capture
 * rectangle, CaptureRectChanged picks the matching entry. The SelectedScreenSizeItemViewModel
 * setter then marks that entry as the only selected item across all three lists, and the converter
 * turns an entry into its display text.
 */
using CamtasiaRecorder.Events;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Data;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Bindable preset entry; ScreenSizesViewModel sets IsSelected, not the item itself.
    /// </summary>
    public class ScreenSizeItemViewModel : BindableBase
    {
        public ScreenSizeItemViewModel(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }



        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }


        private int _width;
        public int Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }


        private int _height;
        public int Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }


        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
    [ValueConversion(typeof(ScreenSizeItemViewModel), typeof(string))]
    public class ScreenSizeItemViewModelToDisplayNameConverter : IValueConverter
    {
        /// <summary>
        /// Monitor entries show their name alone, while other entries add the size, for example
        /// "720p (1280x720)".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var screenSize = value as ScreenSizeItemViewModel;
            if (screenSize is MonitorSizeItemViewModel)
                return screenSize.Name;
            else
                return NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{screenSize.Name} ({screenSize.Width}x{screenSize.Height})");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: display text is never parsed back into an entry.
            throw new NotSupportedException();
        }
    }

    public class ScreenSizesViewModel : BindableBase
    {

        readonly IScreenInfoProvider _screenInfoProvider;
        readonly IEventAggregator _eventAggregator;
        public ObservableCollection<MonitorSizeItemViewModel> MonitorsScreenSize { get; } = new ObservableCollection<MonitorSizeItemViewModel>();

        public ObservableCollection<ScreenSizeItemViewModel> WidescreenSizes { get; } = new ObservableCollection<ScreenSizeItemViewModel>
        {
            new ScreenSizeItemViewModel(NeverTranslateNS.NeverTranslateClass.NeverTranslate("1080p"), 1920, 1080),
            new ScreenSizeItemViewModel(NeverTranslateNS.NeverTranslateClass.NeverTranslate("720p"), 1280, 720 ),
        };

        public ObservableCollection<ScreenSizeItemViewModel> SocialMediaScreenSizes { get; } = new ObservableCollection<ScreenSizeItemViewModel>
        {
            new ScreenSizeItemViewModel(Properties.Resources.IDS_Instagram, 640, 640),
            new ScreenSizeItemViewModel(Properties.Resources.IDS_Facebook_Cover_Video, 820, 462),
        };
        public ScreenSizesViewModel(IScreenInfoProvider screenInfoProvider, IEventAggregator eventAggregator)
        {
            _screenInfoProvider = screenInfoProvider ?? throw new ArgumentNullException(nameof(screenInfoProvider));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            _eventAggregator.GetEvent<ScreenInfoChangedEvent>().Subscribe(OnScreenInfoChanged);    
            _eventAggregator.GetEvent<UserDraggedToMoveOrSizeSelectionWindowEvent>().Subscribe(CaptureRectChanged);
        }

        private void OnScreenInfoChanged()
        {
            UpdateMonitorScreenSize();
        }

        /// <summary>
        /// Reads the first monitor entry, so Initialize must have filled MonitorsScreenSize or the
        /// index throws. With ScreenInfoProvider, that entry is the primary monitor.
        /// </summary>
        public Rectangle DefaultScreenSize => new Rectangle(MonitorsScreenSize[0].Top, MonitorsScreenSize[0].Left, MonitorsScreenSize[0].Width, MonitorsScreenSize[0].Height);


        private ScreenSizeItemViewModel _SelectedScreenSizeItemViewModel;
        public ScreenSizeItemViewModel SelectedScreenSizeItemViewModel
        {
            get => _SelectedScreenSizeItemViewModel;
            set
            {
                // The IsSelected sweep runs only when the value actually changes; setting null
                // clears every item.
                if (SetProperty(ref _SelectedScreenSizeItemViewModel, value))
                {
                    foreach (var item in AllScreenSizes)
                        item.IsSelected = item == _SelectedScreenSizeItemViewModel; //only select the one that matches
                }
            }
        }

        /// <summary>
        /// Monitor entries are included because the setter must also set and clear IsSelected on
        /// them.
        /// </summary>
        private IEnumerable<ScreenSizeItemViewModel> AllScreenSizes => WidescreenSizes.Concat(SocialMediaScreenSizes).Concat(MonitorsScreenSize);

        /// <summary>
        /// The constructor does not fill the monitor list, so this must run before
        /// DefaultScreenSize is read.
        /// </summary>
        public void Initialize()
        {
            UpdateMonitorScreenSize();
        }
        private void UpdateMonitorScreenSize()
        {
            // The list is cleared and rebuilt rather than updated, so entries follow the
            // provider's order and numbering.
            MonitorsScreenSize.Clear();

            var i = 1;
            foreach (var screen in _screenInfoProvider.AllScreens)
            {
                // Monitors are numbered from 1 in AllScreens order, so with ScreenInfoProvider the
                // primary gets number 1.
                var name = string.Format(Properties.Resources.IDS_ScreenWithNumber, i++);
                MonitorsScreenSize.Add(new MonitorSizeItemViewModel(name, screen.Width, screen.Height, screen.Top, screen.Left));
            }
        }
        /// <summary>
        /// Monitor entries must match both size and position, while presets need to match only
        /// size. Monitors are checked first, so a 1920x1080 rectangle that exactly covers a
        /// 1920x1080 monitor selects that monitor, and the same size anywhere else selects 1080p.
        /// When nothing matches, the selection is cleared.
        /// </summary>
        public void CaptureRectChanged(Rectangle captureRect)
        {
            foreach (var screenSize in MonitorsScreenSize)
            {
                if (screenSize.Width == captureRect.Width)
                    if (screenSize.Height == captureRect.Height)
                        if (screenSize.Top == captureRect.Top)
                            if (screenSize.Left == captureRect.Left)
                            {
                                SelectedScreenSizeItemViewModel = screenSize;
                                return;
                            }
            }
            //check WidescreenSizes and SocialMediaScreenSizes

            foreach (var item in WidescreenSizes.Concat(SocialMediaScreenSizes))
            {
                if (item.Width == captureRect.Width)
                    if (item.Height == captureRect.Height)
                    {
                        SelectedScreenSizeItemViewModel = item;
                        return;
                    }
            }

            //and clear the seleted screensize
            SelectedScreenSizeItemViewModel = null;
        }
    }
}
