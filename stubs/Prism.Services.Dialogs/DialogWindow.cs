// Replacement for the Prism MVVM library: the window that hosts a dialog view.
using System.Windows;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// A window sized to the dialog view it hosts, centred on its owner.
    /// </summary>
    public class DialogWindow : Window
    {
        /// <summary>
        /// Creates an empty dialog window.
        /// </summary>
        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
        }
    }
}
