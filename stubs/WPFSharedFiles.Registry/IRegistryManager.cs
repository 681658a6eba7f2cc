// Replacement for the shared WPF helper library: reading and writing values under HKEY_CURRENT_USER.
namespace WPFSharedFiles.Registry
{
    /// <summary>
    /// Reads and writes values under HKEY_CURRENT_USER; a read gives the default when the key or
    /// value is absent.
    /// </summary>
    public interface IRegistryManager
    {
        int ReadCurrentUserKey(string keyPath, string valueName, int defaultValue);

        string ReadCurrentUserKey(string keyPath, string valueName, string defaultValue);

        object ReadCurrentUserKey(string keyPath, string valueName, object defaultValue);

        /// <summary>
        /// Creates the key when needed; an int is stored as a DWORD, anything else as its text.
        /// </summary>
        void WriteCurrentUserKey(string keyPath, string valueName, object value);
    }
}
