/*
 * Gives the application's main window, or null while that window is missing or not yet loaded.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace CamtasiaRecorder
{
    [ExcludeFromCodeCoverage]
    static class ApplicationExtensions
    {
        public static Window GetSafeOwner(this Application @this)
        {
            if (@this.MainWindow?.IsLoaded != true)
                return null;
            return @this.MainWindow;
        }
    }
}
