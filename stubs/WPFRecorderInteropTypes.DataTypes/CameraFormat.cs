// Stand-in for the native capture engine: a capture format a camera reports.
namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    /// One size and frame rate a camera can capture at.
    /// </summary>
    public class CameraFormat
    {
        public CameraFormat(int cameraWidth, int cameraHeight, double cameraFrameRate)
        {
            CameraWidth = cameraWidth;
            CameraHeight = cameraHeight;
            CameraFrameRate = cameraFrameRate;
        }

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public int CameraWidth { get; }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public int CameraHeight { get; }

        /// <summary>
        /// Frames per second; may be fractional (callers truncate it).
        /// </summary>
        public double CameraFrameRate { get; }
    }
}
