// Replacement for the shared edition constants library: registry key paths of the products.
namespace EditionConstantsCS
{
    /// <summary>
    /// Registry key paths, relative to a root key, where the products keep their settings.
    /// </summary>
    public static class RegistryKeyPathProvider
    {
        /// <summary>
        /// The recorder's per-user settings key.
        /// </summary>
        public const string RecorderRegKeyPath = @"Software\ObsaDex\Recorder";

        /// <summary>
        /// The editor's key; its InstallExe value holds the editor's executable path.
        /// </summary>
        public const string CamtasiaRegistryKeyPath = @"Software\ObsaDex\Editor";
    }
}
