/*
 * Holds the registry value names under which recorder state and settings are stored: the
 * crash-recovery location, the audio and delay options, the selected devices, and the screen
 * region.
 */
namespace CamtasiaRecorder.FileManager
{
    public static class RecorderRegistryIdentifiers
    {
        /// <summary>
        /// These strings are registry value names. Changing one means entries already written under
        /// the old name no longer match.
        /// </summary>
        public const string REGKEY_CRASH_RECOVERY_LOCATION = "CrashRecoveryLocation";
        public const string REGKEY_RECORD_SYSTEMAUDIO = "RecordSystemAudio";
        public const string REGKEY_DELAYMS_AFTERMASK = "DelayMSAfterMask";
        public const string REGKEY_RECORD_MICROPHONE = "RecordMicrophone";
        public const string REGKEY_SELECTED_MICROPHONE = "SelectedMicrophoneName";
        public const string REGKEY_RECORD_CAMERA = "RecordCamera";
        public const string REGKEY_SELECTED_CAMERA = "SelectedCameraName";
        public const string REGKEY_RECORD_SCREEN = "RecordScreen";
        public const string REGKEY_RECORD_SCREEN_TOP = "Top";
        public const string REGKEY_RECORD_SCREEN_LEFT = "Left";
        public const string REGKEY_RECORD_SCREEN_WIDTH = "Width";
        public const string REGKEY_RECORD_SCREEN_HEIGHT = "Height";
    }
}
