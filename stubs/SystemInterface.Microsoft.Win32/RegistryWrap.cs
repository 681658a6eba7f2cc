// Replacement for the system-wrapper interface library: IRegistry over the real registry.
namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// Hands IRegistry on to Microsoft.Win32.Registry.
    /// </summary>
    public class RegistryWrap : IRegistry
    {
        /// <summary>
        /// The HKEY_CURRENT_USER root key.
        /// </summary>
        public IRegKey CurrentUser => new RegKeyWrap(global::Microsoft.Win32.Registry.CurrentUser);
    }
}
