/*
 * Opens a given file in the editor application.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface IEditorLauncher
    {
        void LaunchEditor(string filePath);
    }
}
