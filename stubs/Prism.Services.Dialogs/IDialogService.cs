// Replacement for the Prism MVVM library: shows registered dialogs.
using System;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Shows dialogs registered by name.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows the named dialog modally and hands its result to the callback after it closes.
        /// </summary>
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }
}
