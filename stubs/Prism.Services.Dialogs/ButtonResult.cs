// Replacement for the Prism MVVM library: how a dialog was closed.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// The button that closed a dialog; None when it was closed otherwise.
    /// </summary>
    public enum ButtonResult
    {
        /// <summary>Closed without a button.</summary>
        None,

        /// <summary>Closed with OK.</summary>
        OK,

        /// <summary>Closed with Cancel.</summary>
        Cancel
    }
}
