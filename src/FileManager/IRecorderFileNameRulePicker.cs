/*
 * Supplies the file-naming rule that new recordings use.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface IRecorderFileNameRulePicker
    {
        IRecordingFileNameRule GetPicker();
    }
}
