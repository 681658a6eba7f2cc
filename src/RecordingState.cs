/*
 * Lists the recorder's states, including waiting for a countdown before recording starts.
 */
namespace CamtasiaRecorder
{
    public enum RecordingState
    {
        Stopped,
        Paused,
        Recording,
        WaitForCountDown
    }
}
