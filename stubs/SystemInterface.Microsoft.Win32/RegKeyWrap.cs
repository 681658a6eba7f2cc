// Replacement for the system-wrapper interface library: IRegKey over a .NET RegistryKey.
using System;
using RegistryKey = global::Microsoft.Win32.RegistryKey;

namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// Hands IRegKey calls on to a Microsoft.Win32.RegistryKey.
    /// </summary>
    public class RegKeyWrap : IRegKey
    {
        private readonly RegistryKey _key;

        /// <summary>
        /// Wraps the given key.
        /// </summary>
        public RegKeyWrap(RegistryKey key)
        {
            _key = key ?? throw new ArgumentNullException(nameof(key));
        }

        /// <summary>
        /// Opens the subkey for writing, creating it when it does not exist.
        /// </summary>
        public IRegKey CreateSubKey(string subkey)
        {
            return new RegKeyWrap(_key.CreateSubKey(subkey));
        }

        /// <summary>
        /// Returns the named value, or defaultValue when it is absent.
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            return _key.GetValue(name, defaultValue);
        }

        /// <summary>
        /// Stores the value under the name; the registry kind follows the value's type.
        /// </summary>
        public void SetValue(string name, object value)
        {
            _key.SetValue(name, value);
        }

        /// <summary>
        /// Closes the key.
        /// </summary>
        public void Dispose()
        {
            _key.Dispose();
        }
    }
}
