/*
 * A toggle button whose look comes from its XAML; the constructor only loads that markup.
 */
using System.Windows.Controls.Primitives;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for RecordingPreviewButton.xaml
    /// </summary>
    public partial class RecordingPreviewButton : ToggleButton
    {
        public RecordingPreviewButton()
        {
            InitializeComponent();
        }
    }
}
