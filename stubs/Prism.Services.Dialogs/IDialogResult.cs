// Replacement for the Prism MVVM library: the outcome of a dialog.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// The outcome of a dialog.
    /// </summary>
    public interface IDialogResult
    {
        /// <summary>
        /// How the dialog was closed.
        /// </summary>
        ButtonResult Result { get; }

        /// <summary>
        /// Values the dialog hands back.
        /// </summary>
        IDialogParameters Parameters { get; }
    }
}
