/*
 * Checks whether an interrupted recording needs recovery, then recovers it or discards it.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface ICrashRecovery
    {
        bool IsRecoveryNeeded();
        void DeleteTempRecordingDirectory();
        string Recover();
    }
}
