// Replacement for the system-wrapper interface library: the registry behind an interface.
namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// The registry's root keys.
    /// </summary>
    public interface IRegistry
    {
        /// <summary>
        /// The HKEY_CURRENT_USER root key.
        /// </summary>
        IRegKey CurrentUser { get; }
    }
}
