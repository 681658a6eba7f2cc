// Replacement for the shared WPF helper library: a message dialog with one or two buttons.
namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// Display settings of a message dialog.
    /// </summary>
    public class MessageContentViewModel
    {
        /// <summary>
        /// Whether the dialog has a title bar with a close button (true by default).
        /// </summary>
        public bool ShowWindowCloseButton { get; set; } = true;
    }
}
