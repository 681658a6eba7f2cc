/*
 * Enumerates recorder error codes in two blocks of values, with cerrNone at zero meaning no error.
 */
namespace CamtasiaRecorder.ErrorHandler
{
    public enum RecorderSDKErrorCode
    {
        /// <summary>
        /// Each member without an explicit value is one more than the member before it, so
        /// cerrInvalidState is 1 and cerrMFAudioWriteFailed is 33.
        /// </summary>
        cerrNone = 0,
        cerrInvalidState,
        cerrInvalidParam,
        cerrInvalidTempFolder,
        cerrInvalidOutputFile,
        cerrInvalidInput,
        cerrNoVideoCallback,
        cerrNoWaveInDevice,
        cerrResourceAllocationFailed,
        cerrRenderingFailed,
        cerrVideoFileOpenFailed,
        cerrVideoWriteFailed,
        cerrAudioConversionFailed,
        cerrAudioFormatInvalid,
        cerrAudioFormatUnavailable,
        cerrAudioDeviceOpenFailed,
        cerrAudioDeviceStartFailed,
        cerrAudioFileOpenFailed,
        cerrAudioWriteFailed,
        cerrAviUnsupported,
        cerrVideoCodecOpenFailed,
        cerrVideoCodecGetFormatFailed,
        cerrVideoCodecGetInfoFailed,
        cerrVideoCompressionFailed,
        cerrDiskSpaceLow,
        cerrSysAudioSetupFailed,
        cerrSysAudioDestFileOpenFailed,
        cerrSysAudioHeaderWriteFailed,
        cerrSysAudioFileTruncated,
        cerrVideoStreamSetupFailed,
        cerrAudioStreamSetupFailed,
        cerrAudioDeviceRemoved,
        cerrAudioDeviceAccessDenied,
        cerrMFAudioWriteFailed,
        /// <summary>
        /// The second block restarts at 0x0102, which is 258, so cerrFailedToStartRecording is 259
        /// and cerrFailedToSetTemporaryFolder is 268. Inserting a member inside either block shifts
        /// the values of every later member in that block.
        /// </summary>
        cerrFailedToInitRecording = 0x0102,
        cerrFailedToStartRecording,
        cerrFailedToStopRecording,
        cerrRenderingStepCanceledByUser,
        cerrFailedToPauseRecording,
        cerrFailedToResumeRecording,
        cerrFailedToAbortRecording,
        cerrFailedToSetCallbackModeOutput,
        cerrFailedToSetType2AVIOutput,
        cerrFailedToSetRecordingRegion, 
        cerrFailedToSetTemporaryFolder
    }
}
