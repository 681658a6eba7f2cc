// Replacement for the Prism MVVM library: view model side of a dialog.
using System;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Implemented by a dialog's view model.
    /// </summary>
    public interface IDialogAware
    {
        /// <summary>
        /// The dialog window's title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Raised by the view model to close the dialog with a result.
        /// </summary>
        event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Asked before the window closes; false keeps it open.
        /// </summary>
        bool CanCloseDialog();

        /// <summary>
        /// Called after the window has closed.
        /// </summary>
        void OnDialogClosed();

        /// <summary>
        /// Called with the caller's parameters before the window is shown.
        /// </summary>
        void OnDialogOpened(IDialogParameters parameters);
    }
}
