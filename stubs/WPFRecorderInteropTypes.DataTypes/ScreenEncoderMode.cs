// Stand-in for the native capture engine: how the screen stream is encoded.
namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    /// The screen encoder to use; fastest lets the engine pick.
    /// </summary>
    public enum ScreenEncoderMode
    {
        Software,
        Hardware,
        fastest
    }
}
