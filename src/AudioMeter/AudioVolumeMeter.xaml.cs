using System.Windows.Controls;

namespace CamtasiaRecorder.AudioMeter
{
    /// <summary>
    /// Interaction logic for AudioVolumeMeter.xaml
    /// </summary>
    public partial class AudioVolumeMeter : UserControl
    {
        public AudioVolumeMeter()
        {
            InitializeComponent();
        }
    }
}
