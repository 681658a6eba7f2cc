// Replacement for the shared WPF helper library: reading and writing values under HKEY_CURRENT_USER.
namespace WPFSharedFiles.Registry
{
    /// <summary>
    /// An IRegistryManager over Microsoft.Win32.Registry.CurrentUser.
    /// </summary>
    public class RegistryManager : IRegistryManager
    {
        /// <summary>
        /// The stored DWORD, or the default when absent or not a DWORD.
        /// </summary>
        public int ReadCurrentUserKey(string keyPath, string valueName, int defaultValue)
        {
            return Read(keyPath, valueName, defaultValue) is int value ? value : defaultValue;
        }

        /// <summary>
        /// The stored value as text, or the default when absent.
        /// </summary>
        public string ReadCurrentUserKey(string keyPath, string valueName, string defaultValue)
        {
            return Read(keyPath, valueName, defaultValue)?.ToString();
        }

        public object ReadCurrentUserKey(string keyPath, string valueName, object defaultValue)
        {
            return Read(keyPath, valueName, defaultValue);
        }

        public void WriteCurrentUserKey(string keyPath, string valueName, object value)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(valueName, value);
            }
        }

        private static object Read(string keyPath, string valueName, object defaultValue)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
            }
        }
    }
}
