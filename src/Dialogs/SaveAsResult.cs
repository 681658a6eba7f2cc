namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// The answer of a save-as dialog: Result is false when it was cancelled, and FileName is then
    /// not to be used.
    /// </summary>
    public class SaveAsResult
    {
        public bool Result { get; set; }
        public string FileName { get; set; }
    }
}
