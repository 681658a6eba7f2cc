// Replacement for the shared Win32 helper library: Win32 virtual-key codes.
namespace ObsaDex.Win32
{
    /// <summary>
    /// A Win32 virtual-key code. The recorder gets the codes from KeyInterop.VirtualKeyFromKey and
    /// only casts them, so no named codes are listed.
    /// </summary>
    public enum VirtualKeys
    {
    }
}
