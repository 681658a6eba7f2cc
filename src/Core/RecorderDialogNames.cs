namespace CamtasiaRecorder.Core
{
    /// <summary>
    /// Names under which dialogs are registered with the dialog service, and the keys of the
    /// parameters passed to them.
    /// </summary>
    public static class RecorderDialogNames
    {
        public const string OptionsDialog = "OptionsDialog";
        public const string RecorderOptionsDialogParameters = "RecorderOptionsDialogParameters";
        public const string RecorderOptionsDialogParameterCameraName = "RecorderOptionsDialogParameterCameraName";
    }
}
