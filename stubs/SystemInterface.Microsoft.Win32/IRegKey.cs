// Replacement for the system-wrapper interface library: a registry key behind an interface.
using System;

namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// An open registry key that can be read and written; dispose it to close it.
    /// </summary>
    public interface IRegKey : IDisposable
    {
        /// <summary>
        /// Opens the subkey for writing, creating it when it does not exist.
        /// </summary>
        IRegKey CreateSubKey(string subkey);

        /// <summary>
        /// Returns the named value, or defaultValue when it is absent.
        /// </summary>
        object GetValue(string name, object defaultValue);

        /// <summary>
        /// Stores the value under the name; the registry kind follows the value's type.
        /// </summary>
        void SetValue(string name, object value);
    }
}
