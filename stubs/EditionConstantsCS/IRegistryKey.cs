// Replacement for the shared edition constants library: read access to a registry key.
namespace EditionConstantsCS
{
    /// <summary>
    /// An open registry key that can be read.
    /// </summary>
    public interface IRegistryKey
    {
        /// <summary>
        /// Opens a subkey, or returns null when it does not exist.
        /// </summary>
        IRegistryKey OpenSubKey(string name, bool writable);

        /// <summary>
        /// Returns the named value, or defaultValue when it is absent.
        /// </summary>
        object GetValue(string name, object defaultValue);

        /// <summary>
        /// Closes the key.
        /// </summary>
        void Close();
    }
}
