using System.Windows.Controls;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for BlinkingDot.xaml
    /// </summary>
    public partial class BlinkingDot : ContentControl
    {
        /// <summary>
        /// Blinking dot shown in the recording UI.
        /// </summary>
        public BlinkingDot()
        {
            InitializeComponent();
        }
    }
}
