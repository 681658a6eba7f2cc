// Replacement for the shared WPF helper library: access to the application's windows.
using System.Linq;
using System.Windows;

namespace WPFSharedFiles
{
    /// <summary>
    /// Reads the windows of the current WPF application.
    /// </summary>
    public class ApplicationMainWindowWrapper : IApplicationMainWindowWrapper
    {
        /// <summary>
        /// The current application's main window.
        /// </summary>
        public Window Window => Application.Current?.MainWindow;

        /// <summary>
        /// The first open window of type T, or null.
        /// </summary>
        public T GetWindow<T>() where T : Window
        {
            return Application.Current?.Windows.OfType<T>().FirstOrDefault();
        }
    }
}
