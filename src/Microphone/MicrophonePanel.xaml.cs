using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Microphone
{
    /// <summary>
    /// Interaction logic for MicrophonePanel.xaml
    /// </summary>
    public partial class MicrophonePanel : StackPanel
    {
        public MicrophonePanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// The menu is wired on Loaded rather than in the constructor. Setting PlacementTarget
        /// anchors the context menu to its holder.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            MicMenuHolder.ContextMenu.PlacementTarget = MicMenuHolder;
            MicMenuHolder.ContextMenu.Closed += ContextMenu_Closed;
        }

        /// <summary>
        /// Toggle off the contextmenu toggle button
        /// if the context menu is closed by mouse kick in ContextMenuClosing
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // Keeps the toggle button in step when the menu closes by any route other than the
            // button itself.
            MicMenuToggleButton.IsChecked = false;
        }
    }
}
