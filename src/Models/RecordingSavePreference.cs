namespace CamtasiaRecorder.Models
{
    /// <summary>
    /// PromptForSaving shows a save dialog, while AutoGenerateFileName names the file through an
    /// IRecordingFileNameRule.
    /// </summary>
    public enum RecordingSavePreference
    {
        AutoGenerateFileName,
        PromptForSaving
    }
}
