using System.Windows.Controls;

namespace CamtasiaRecorder.SystemAudio
{
    /// <summary>
    /// Interaction logic for SystemAudioPanel.xaml
    /// </summary>
    public partial class SystemAudioPanel : StackPanel
    {
        /// <summary>
        /// Code-behind for the system audio panel, itself a StackPanel.
        /// </summary>
        public SystemAudioPanel()
        {
            InitializeComponent();
        }
    }
}
