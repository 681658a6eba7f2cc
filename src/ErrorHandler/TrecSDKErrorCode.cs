/*
 * Enumerates recording-writer error codes, numbered from tseNone at zero in declaration order.
 */
namespace CamtasiaRecorder.ErrorHandler
{
    public enum TrecSDKErrorCode
    {
        tseNone = 0,
        tseCreateTRECWriterFailed,
        tseCreateTSC2TrackFailed,
        tseCreateH264TrackFailed,
        tseCreateAACTrackFailed,
        tseDiskSpaceLow,
        tseZeroDurationFrames
    }
}
