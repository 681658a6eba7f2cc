using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Interaction logic for ScreenPanel.xaml
    /// </summary>
    public partial class ScreenPanel : StackPanel
    {
        /// <summary>
        /// Panel with the width and height boxes and the screen menu toggle.
        /// </summary>
        public ScreenPanel()
        {
            InitializeComponent();
        }
    }
}
