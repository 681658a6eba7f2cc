/*
 * Produces a file name for a new recording.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface IRecordingFileNameRule
    {
        string CreateFileName();
    }
}
