using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// Interaction logic for CameraPanel.xaml
    /// </summary>
    public partial class CameraPanel : StackPanel
    {
        public CameraPanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // NOTE The program will throw an exception if you open the context 
            // menu and scroll up and down over it
            CameraMenuHolder.ContextMenu.PlacementTarget = CameraMenuHolder;
            // Unchecks the toggle button whenever the menu closes, so the button state stays in
            // step with the menu.
            CameraMenuHolder.ContextMenu.Closed += ContextMenu_Closed;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            CameraMenuToggleButton.IsChecked = false;
        }
    }
}
