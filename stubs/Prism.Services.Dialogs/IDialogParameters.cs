// Replacement for the Prism MVVM library: named values passed to and from a dialog.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Named values passed to and from a dialog.
    /// </summary>
    public interface IDialogParameters
    {
        /// <summary>
        /// Gets the value stored under the key, or default when there is none.
        /// </summary>
        T GetValue<T>(string key);
    }
}
