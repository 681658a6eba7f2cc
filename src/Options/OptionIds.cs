/*
 * Option ids whose string values equal their own property names through nameof. RecorderOptions
 * looks options up by these ids, and RegistryOptionsRepository uses them as registry value names.
 * Renaming a property therefore changes the stored value name, and values saved under the old name
 * would no longer be found.
 */
namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Immutable option names shared between Recorder C# and C++
    /// </summary>
    public static class OptionIds
    {
        /// <summary>
        /// Each property returns a compile-time constant, e.g. ShowCountDown yields
        /// "ShowCountDown".
        /// </summary>
        public static string ShowCountDown => nameof(ShowCountDown);
        public static string UseWindowMask => nameof(UseWindowMask);
        public static string ShouldRestoreCursor => nameof(ShouldRestoreCursor);
        public static string ExitRecorderOnStop => nameof(ExitRecorderOnStop);

        public static string RecordingSavePreference => nameof(RecordingSavePreference);

        public static string DefaultOutputFolder => nameof(DefaultOutputFolder);

        public static string TemporaryStorageFolder => nameof(TemporaryStorageFolder);

        public static string RecordPauseResumeShortcut => nameof(RecordPauseResumeShortcut);

        public static string StopShortcut => nameof(StopShortcut);

        public static string ScreenMaxFrameRate => nameof(ScreenMaxFrameRate);

        public static string ScreenEncoder => nameof(ScreenEncoder);

        public static string CameraWidth => nameof(CameraWidth);

        public static string CameraHeight => nameof(CameraHeight);

        public static string CameraCaptureRate => nameof(CameraCaptureRate);
    }
}
