/*
 * Enumerates kinds of webcam failure, with weNone at zero meaning no error.
 */
namespace CamtasiaRecorder.ErrorHandler
{
    public enum WebcamError
    {
        weNone = 0,
        weAVINotSupported,
        weNoWebcamAvailable,
        weCanNotChangeDevice,
        weCanNotAccessWebcam,
        weInvalidParam,
        weCanNotGetDimension,
    }
}
