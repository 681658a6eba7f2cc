// Replacement for the shared edition constants library: IRegistryKey over a .NET RegistryKey.
using Microsoft.Win32;

namespace EditionConstantsCS
{
    /// <summary>
    /// Hands IRegistryKey calls on to a Microsoft.Win32.RegistryKey.
    /// </summary>
    public class RegistryKeyWrapper : IRegistryKey
    {
        private readonly RegistryKey _key;

        /// <summary>
        /// Wraps the given key; a root key that this system lacks (null) has no subkeys.
        /// </summary>
        public RegistryKeyWrapper(RegistryKey key)
        {
            _key = key;
        }

        /// <summary>
        /// Opens a subkey, or returns null when it does not exist.
        /// </summary>
        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            RegistryKey subKey = _key?.OpenSubKey(name, writable);
            return subKey == null ? null : new RegistryKeyWrapper(subKey);
        }

        /// <summary>
        /// Returns the named value, or defaultValue when it is absent.
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            return _key.GetValue(name, defaultValue);
        }

        /// <summary>
        /// Closes the key.
        /// </summary>
        public void Close()
        {
            _key.Close();
        }
    }
}
