using System.Windows.Controls;
using System.Windows.Input;
using WPFSharedFiles.Shortcuts;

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

        /// <summary>
        /// A key pressed in a shortcut box becomes that row's shortcut, with the modifiers held;
        /// a modifier key alone is ignored until a main key follows.
        /// </summary>
        private void ShortcutTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt
                || key == Key.LeftShift || key == Key.RightShift || key == Key.LWin || key == Key.RWin)
            {
                return;
            }

            var textBox = (TextBox)sender;
            ((IShortcut)textBox.DataContext).ShortcutCombination = new ShortcutCombination(key, Keyboard.Modifiers);
            e.Handled = true;
        }
    }
}
