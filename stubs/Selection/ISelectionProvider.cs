// Stand-in for the region selection library: the interactive screen region picker.
using System;

namespace Selection
{
    /// <summary>
    /// Lets the user pick a screen region and reports the result through events.
    /// </summary>
    public interface ISelectionProvider
    {
        /// <summary>
        /// Raised when the user cancels the selection.
        /// </summary>
        event EventHandler SelectionCanceled;

        /// <summary>
        /// Raised when the user has picked a region.
        /// </summary>
        event EventHandler<SelectionEventArgs> SelectionCompleted;

        /// <summary>
        /// Shows the selection overlay.
        /// </summary>
        void StartSelection();

        /// <summary>
        /// Closes the selection overlay.
        /// </summary>
        void EndSelection();
    }
}
