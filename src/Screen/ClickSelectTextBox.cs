using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Custom text box that selects everything when the user clicks in the text box.
    /// It's similar to a DataGrid that selects the cell contents when you click on the cell.
    /// </summary>
    public class ClickSelectTextBox : TextBox
    {
        /// <summary>
        /// Clicks are swallowed only while this timer runs, for 200 ms after focus arrives.
        /// </summary>
        private DispatcherTimer _ignoreClickTimer = new DispatcherTimer
        {
            Interval = System.TimeSpan.FromMilliseconds(200)
        };

        public ClickSelectTextBox()
        {
            PreviewMouseDown += SelectivelyIgnoreMouseDown;
            GotKeyboardFocus += OnGotKeyboardFocus;
            _ignoreClickTimer.Tick += OnTimerTick;
        }

        /// <summary>
        /// Prevent the mouse from clicking into the text box.
        /// This algorithm is from http://stackoverflow.com/questions/4897640/how-to-change-text-selection-behavior-in-a-wpf-textbox
        /// with a change to stop the timer when the amount of time has elapsed after the user clicks the mouse
        /// button down into the text box.
        /// </summary>
        private void SelectivelyIgnoreMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The first click on an unfocused box only gives it focus, so the SelectAll in
            // OnGotKeyboardFocus is not undone by the click placing the caret.
            if (sender is TextBox textBox && !textBox.IsKeyboardFocusWithin)
            {
                // If the text box is not yet focussed, give it the focus and
                // stop further processing of this click event.
                textBox.Focus();
                e.Handled = true;
            }

            // Also swallows clicks that arrive within the 200 ms window, such as the second press
            // of a double click.
            if (_ignoreClickTimer.IsEnabled)
            {
                // Put a timer on ignoring the mouse click. Otherwise you can't select any text at all.
                e.Handled = true;
            }
        }

        private void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Select all the text
                textBox.SelectAll();

                // Ignore clicks only for a short time, otherwise the
                // user can't make selections at all.
                _ignoreClickTimer.Start();
            }
        }

        /// <summary>
        /// Stop ignoring clicks once the interval has elapsed.
        /// </summary>
        private void OnTimerTick(object sender, System.EventArgs e)
        {
            // Stopping on the first tick makes this one-shot, so later clicks select text
            // normally.
            _ignoreClickTimer.Stop();
        }
    }
}
