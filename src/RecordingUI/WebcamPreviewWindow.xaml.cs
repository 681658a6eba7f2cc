/*
 * Shows the recorder view model in a window that follows its owner. On construction and after
 * every owner move, its bottom edge sits 5 units above the owner's top and its left edge 50 units
 * right of the owner's left.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for WebcamPreviewWindow.xaml
    /// </summary>
    public partial class WebcamPreviewWindow
    {
        public WebcamPreviewWindow(RecorderWindowViewModel recorderWindowViewModel, Window owner)
        {
            InitializeComponent();
            DataContext = recorderWindowViewModel;
            Owner = owner;
            Owner.LocationChanged += Owner_LocationChanged;
            SetWindowPosition();
        }
        private void Owner_LocationChanged(object sender, EventArgs e)
        {
            SetWindowPosition();
        }

        private void SetWindowPosition()
        {
            // Example: an owner at Top 400 and Left 100, with a Height of 200, gives Top 195 and
            // Left 150.
            Top = Owner.Top - Height - 5;
            Left = Owner.Left + 50;
        }
    }
}
