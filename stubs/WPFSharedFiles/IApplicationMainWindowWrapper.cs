// Replacement for the shared WPF helper library: access to the application's windows.
using System.Windows;

namespace WPFSharedFiles
{
    /// <summary>
    /// Gives access to the application's main window and its other open windows.
    /// </summary>
    public interface IApplicationMainWindowWrapper
    {
        /// <summary>
        /// The application's main window.
        /// </summary>
        Window Window { get; }

        /// <summary>
        /// The first open window of type T, or null.
        /// </summary>
        T GetWindow<T>() where T : Window;
    }
}
