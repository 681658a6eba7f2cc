// Replacement for the Prism MVVM library: the outcome of a dialog.
using System;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// The outcome of a dialog.
    /// </summary>
    public class DialogResult : IDialogResult
    {
        /// <summary>
        /// A result without parameters.
        /// </summary>
        public DialogResult(ButtonResult result)
            : this(result, new DialogParameters())
        {
        }

        /// <summary>
        /// A result with parameters.
        /// </summary>
        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            Parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        }

        /// <summary>
        /// How the dialog was closed.
        /// </summary>
        public ButtonResult Result { get; }

        /// <summary>
        /// Values the dialog hands back.
        /// </summary>
        public IDialogParameters Parameters { get; }
    }
}
