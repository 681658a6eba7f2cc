/*
 * Loads the XAML-defined microphone volume control. The code-behind adds nothing beyond
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Microphone
{
    /// <summary>
    /// Interaction logic for MicrophoneVolumeControl.xaml
    /// </summary>
    public partial class MicrophoneVolumeControl : UserControl
    {
        public MicrophoneVolumeControl()
        {
            InitializeComponent();
        }
    }
}
