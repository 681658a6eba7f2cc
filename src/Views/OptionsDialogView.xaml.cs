using System.Windows.Controls;

namespace CamtasiaRecorder.Views
{
    /// <summary>
    /// The options dialog's content; the dialog service hosts it and sets OptionsDialogViewModel as
    /// its DataContext.
    /// </summary>
    public partial class OptionsDialogView : UserControl
    {
        public OptionsDialogView()
        {
            InitializeComponent();
        }
    }
}
