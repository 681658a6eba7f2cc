/*
 * Bindable row for one camera device: a display name fixed at construction and an IsSelected flag
 * that the owning view model keeps in step with its current selection.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.Camera
{
    public class CameraDeviceViewModel : BindableBase
    {
        private string _displayName;
        private bool _isSelected;

        public CameraDeviceViewModel(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
