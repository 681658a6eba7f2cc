/*
 * Holds one microphone entry for binding: its display name, the device data string that
 * MicrophoneViewModel hands to the recorder gate when this entry is chosen, and a selection flag.
 * Each setter goes through SetProperty, so bound views are notified of changes.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.Microphone
{
    /// <summary>
    /// ViewModel for individual microphone devices
    /// </summary>
    public class MicrophoneDeviceViewModel:BindableBase
    {
        private string _displayName;
        private string _deviceData;
        private bool _isSelected;

        public MicrophoneDeviceViewModel(string displayName, string deviceData)
        {
            DisplayName = displayName;
            DeviceData = deviceData;
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public string DeviceData
        {
            get => _deviceData;
            set => SetProperty(ref _deviceData, value);
        }

        /// <summary>
        /// MicrophoneViewModel sets this on every entry whenever its selection changes, so only the
        /// selected entry has it true.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
