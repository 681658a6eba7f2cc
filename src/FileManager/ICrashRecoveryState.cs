/*
 * Records or clears the temp folder location used to recover a recording.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface ICrashRecoveryState
    {
        void SetRecoveryLocation(string recordingTempFolder);
        void ClearRecoveryLocation();
    }
}
