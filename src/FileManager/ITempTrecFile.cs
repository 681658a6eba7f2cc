/*
 * Creates and tracks the current temporary recording file and its folder, and deletes that folder.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface ITempTrecFile
    {
        string CurrentTempTrecFile { get; }
        string CurrentTempTrecFolder { get; }
        void CreateTempTrecFile();
        void DeleteTempFolder();
    }
}
