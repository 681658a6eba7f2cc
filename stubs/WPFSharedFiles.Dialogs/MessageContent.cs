// Replacement for the shared WPF helper library: a message dialog with one or two buttons.
using System.Windows;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// What a message dialog shows: the text, an icon and the button captions.
    /// </summary>
    public class MessageContent
    {
        public MessageContent(string message, MessageBoxImage image, string primaryText, string secondaryText)
        {
            Message = message;
            Image = image;
            PrimaryText = primaryText;
            SecondaryText = secondaryText;
        }

        public string Message { get; }

        public MessageBoxImage Image { get; }

        /// <summary>
        /// Caption of the default button.
        /// </summary>
        public string PrimaryText { get; }

        /// <summary>
        /// Caption of the cancel button; no such button when null or empty.
        /// </summary>
        public string SecondaryText { get; }

        public MessageContentViewModel ViewModel { get; } = new MessageContentViewModel();
    }
}
