/*
 * Copies a recording from source to destination, or discards the temporary recording.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface IRecordingFileManager
    {
        void SaveRecording(string source, string destination);
        void DeleteTemporaryRecording();
    }
}
