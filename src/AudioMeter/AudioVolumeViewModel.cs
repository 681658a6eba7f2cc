/*
 * Holds a bindable integer volume level that raises change notification when set to a different
 * value.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.AudioMeter
{
    public class AudioVolumeViewModel : BindableBase
    {
        private int _volume;

        public int Volume
        {
            get { return _volume; }
            set { SetProperty(ref _volume, value); }
        }
    }
}
