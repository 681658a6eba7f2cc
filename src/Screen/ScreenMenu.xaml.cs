/*
 * Popup defined by its XAML; the constructor only loads that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Interaction logic for ScreenMenu.xaml
    /// </summary>
    public partial class ScreenMenu : Popup
    {
        public ScreenMenu()
        {
            InitializeComponent();
        }
    }
}
