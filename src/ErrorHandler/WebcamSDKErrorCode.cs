/*
 * Enumerates webcam SDK error codes, numbered from zero in declaration order. wseNone means
 * success, and the other members cover group lifecycle failures and device failures.
 */
namespace CamtasiaRecorder.ErrorHandler
{
    public enum WebcamSDKErrorCode
    {
        wseNone = 0,
        wseCreateGroupFailed,
        wseAddVideoSamplerFailed,
        wseAddAudioSamplerFailed,
        wseStartGroupFailed,
        wseStopGroupFalied,
        wsePauseGroupFailed,
        wseResumeGroupFailed,
        wseDestroyGroupFailed,
        wseDeviceNotAvailable,
        wseDeviceRemoved,
        wseWebcamSDKError
    }
}
