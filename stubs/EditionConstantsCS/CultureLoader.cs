// Replacement for the shared edition constants library: sets up the culture the process shows.
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace EditionConstantsCS
{
    /// <summary>
    /// Sets the UI culture for the process and for WPF's formatting.
    /// </summary>
    public static class CultureLoader
    {
        /// <summary>
        /// Makes the user's UI culture the default for every thread, and makes WPF bindings format
        /// with the current culture instead of en-US. Call once, at startup.
        /// </summary>
        public static void InitializeUICulture()
        {
            CultureInfo uiCulture = CultureInfo.CurrentUICulture;
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
    }
}
